/*
 * Shows ticker text from a connector that all instances share, sending its request only once, and
 * polls every frame until the reply is complete; it then fills the label and sets a scrolling
 * tween sized to the text.
 */
using UnityEngine;

public class TelopData : MonoBehaviour
{
	public UILabel Telop = null;
	public TelopConnector.ValueKey TargetTelopKey;
	static bool sendTelop = false;

	static TelopConnector telopConnector = null;

	/// <summary>
	/// Clearing the shared state makes the next Awake build a new connector and send again.
	/// </summary>
	public static void Delete()
	{
		if (telopConnector != null) telopConnector = null;
		sendTelop = false;
	}

	public void ResetTargetTelopKey(TelopConnector.ValueKey key)
	{
		TargetTelopKey = key;
		this.enabled = true;
	}

	void UpdateTelopText()
	{
		if (!this.enabled) return;
		if (telopConnector != null) {
			if (!sendTelop) {
				telopConnector.SendTelop();
				sendTelop = true;
			}

			if (telopConnector.IsReceiveComplete()) {
				
				if (Telop != null) {
					Telop.text = telopConnector.GetTelopText((int)TargetTelopKey);

					// Example: with x scale 10 and 50 characters, transx is 500, so the tween runs
					// from 970 to -500. The duration is left alone because 500/100 is 5, which is
					// not above 10.
					int transx = (int)(Telop.transform.localScale.x * Telop.text.Length);
					Telop.GetComponent<TweenPosition>().to = new Vector3(-transx,0,0);
					Telop.GetComponent<TweenPosition>().from = new Vector3(720+(transx/2),0,0);

					if(transx/100 > 10){
					Telop.GetComponent<TweenPosition>().duration = transx/100;
				}

				}
				// Stops Update polling. Calling ResetTargetTelopKey re-enables it and rereads the
				// text without sending again.
				this.enabled = false;
			}
		}
	}

	// Use this for initialization
	void Awake()
	{
		if (Telop != null) {
			Telop.text = string.Empty;
		}

		if (telopConnector == null) {
			telopConnector = new TelopConnector();
			sendTelop = false;
		}

		UpdateTelopText();
	}
	
	void Start () {
		UpdateTelopText();
	}
	void Update ()
	{
		UpdateTelopText();
	}
}
