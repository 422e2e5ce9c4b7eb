// Stand-in for NGUI's button and camera input classes, written for this project from what the game
// calls (not NGUI's code). The host taps buttons through UIButtonMessage.Tap, and puts a finger down, moves
// it and lifts it through UICamera.Press, Drag and Release.
using UnityEngine;

/// <summary>Tints the button's widget to show whether it can be pressed.</summary>
public class UIButton : MonoBehaviour
{
	static readonly Color DisabledTint = new Color(0.5f, 0.5f, 0.5f, 1f);
	UIWidget mWidget;
	Color mDefaultColor;

	/// <summary>Gives the widget its normal colour, or a grey one when shouldBeEnabled is false.</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (mWidget == null)
		{
			mWidget = GetComponentInChildren<UIWidget>();
			if (mWidget == null) return;
			mDefaultColor = mWidget.color;
		}
		mWidget.color = shouldBeEnabled ? mDefaultColor
			: new Color(DisabledTint.r, DisabledTint.g, DisabledTint.b, mDefaultColor.a);
	}
}

/// <summary>On a tap, sends functionName to target (or to its own GameObject when target is null).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	/// <summary>Stand-in only: the host's tap on this button. Sends the message when enabled.</summary>
	public void Tap()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}

	void OnClick()
	{
		if (trigger == Trigger.OnClick) Tap();
	}
}

/// <summary>The UI event source: only the current touch and the fall-through receiver are used.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>A touch (or the mouse): its screen position.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	/// <summary>The touch being handled; the host may move its pos.</summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	/// <summary>Receives the events that no widget took.</summary>
	public static GameObject fallThrough;

	static GameObject pressed;
	static bool dragged;

	/// <summary>Stand-in only: the finger down at pos on target (fallThrough when nothing is under it): OnPress(true).</summary>
	public static void Press(GameObject target, Vector2 pos)
	{
		currentTouch.pos = pos;
		pressed = target != null ? target : fallThrough;
		dragged = false;
		Send("OnPress", true);
	}

	/// <summary>Stand-in only: the finger moved by delta: OnDrag(delta) to the pressed object.</summary>
	public static void Drag(Vector2 delta)
	{
		currentTouch.pos += delta;
		dragged = true;
		Send("OnDrag", delta);
	}

	/// <summary>Stand-in only: the finger lifted: OnPress(false), then OnClick if it was not dragged.</summary>
	public static void Release()
	{
		Send("OnPress", false);
		if (!dragged) Send("OnClick", null);
		pressed = null;
	}

	static void Send(string message, object value)
	{
		if (pressed != null) pressed.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
