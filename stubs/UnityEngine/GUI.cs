// Stand-in for Unity's engine (not Unity's code): the immediate-mode GUI (OnGUI). Nothing is drawn;
// each frame's labels and buttons are recorded for Engine.GuiLabels / Engine.GuiButtons, and a
// button reports a press once in the frame after Engine.PressButton(text, n) (the n-th button with that
// text in the frame, from 1). Other controls return their input value; a TextField returns, in the frame
// after Engine.TypeText(n, text), that text (n counts the frame's text fields from 0), a HorizontalSlider
// likewise the value of Engine.SetSlider(n, value); Engine.GuiFields and GuiSliders hold what each showed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static readonly List<KeyValuePair<string, int>> pendingPresses = new List<KeyValuePair<string, int>>();
        static List<KeyValuePair<string, int>> activePresses = new List<KeyValuePair<string, int>>();
        static List<string> labels = new List<string>();
        static List<string> buttons = new List<string>();
        internal static IReadOnlyList<string> lastLabels = new List<string>();
        internal static IReadOnlyList<string> lastButtons = new List<string>();
        internal static readonly Dictionary<int, string> pendingTexts = new Dictionary<int, string>();
        static Dictionary<int, string> activeTexts = new Dictionary<int, string>();
        static List<string> fields = new List<string>();
        internal static IReadOnlyList<string> lastFields = new List<string>();
        internal static readonly Dictionary<int, float> pendingSliders = new Dictionary<int, float>();
        static Dictionary<int, float> activeSliders = new Dictionary<int, float>();
        static List<float> sliders = new List<float>();
        internal static IReadOnlyList<float> lastSliders = new List<float>();

        public delegate void WindowFunction(int id);

        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;

        static GUISkin currentSkin;
        public static GUISkin skin
        {
            get { return currentSkin ?? (currentSkin = new GUISkin()); }
            set { currentSkin = value; }
        }

        internal static void BeginFrame()
        {
            activePresses = new List<KeyValuePair<string, int>>(pendingPresses);
            pendingPresses.Clear();
            activeTexts = new Dictionary<int, string>(pendingTexts);
            pendingTexts.Clear();
            labels = new List<string>();
            buttons = new List<string>();
            fields = new List<string>();
            activeSliders = new Dictionary<int, float>(pendingSliders);
            pendingSliders.Clear();
            sliders = new List<float>();
        }

        internal static void EndFrame()
        {
            lastLabels = labels;
            lastButtons = buttons;
            lastFields = fields;
            lastSliders = sliders;
            activePresses.Clear();
        }

        internal static void ResetState()
        {
            pendingPresses.Clear();
            activePresses.Clear();
            labels = new List<string>();
            buttons = new List<string>();
            lastLabels = new List<string>();
            lastButtons = new List<string>();
            pendingTexts.Clear();
            activeTexts.Clear();
            fields = new List<string>();
            lastFields = new List<string>();
            pendingSliders.Clear();
            activeSliders.Clear();
            sliders = new List<float>();
            lastSliders = new List<float>();
            matrix = Matrix4x4.identity;
            depth = 0;
            currentSkin = null;
        }

        internal static void RecordLabel(string text) { labels.Add(text ?? ""); }

        // Records a pressable control; true once if Engine.PressButton named it (and its place among the same-named).
        internal static bool Press(string text)
        {
            text = text ?? "";
            buttons.Add(text);
            return activePresses.Remove(new KeyValuePair<string, int>(text, buttons.FindAll(b => b == text).Count));
        }

        public static void Label(Rect position, string text) { RecordLabel(text); }
        public static void Label(Rect position, string text, GUIStyle style) { RecordLabel(text); }
        public static void Box(Rect position, string text) { RecordLabel(text); }

        public static bool Button(Rect position, string text) { return Press(text); }

        public static bool Toggle(Rect position, bool value, string text) { return Press(text) ? !value : value; }

        public static string TextField(Rect position, string text)
        {
            if (activeTexts.TryGetValue(fields.Count, out string typed)) text = typed;
            fields.Add(text ?? "");
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (activeSliders.TryGetValue(sliders.Count, out float set)) value = Mathf.Clamp(set, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
            sliders.Add(value);
            return value;
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            int result = selected;
            for (int i = 0; i < texts.Length; i++)
                if (Press(texts[i])) result = i;
            return result;
        }

        // The window's contents are recorded at once.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            RecordLabel(text);
            func?.Invoke(id);
            return clientRect;
        }

        public static void DragWindow() { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
    }

    public sealed class GUILayoutOption { }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        // A rough text size: 10 px per character (fontSize/2 if set), one line 20 px (fontSize+6 if set).
        public Vector2 CalcSize(GUIContent content)
        {
            int n = content?.text?.Length ?? 0;
            float charWidth = fontSize > 0 ? fontSize * 0.5f : 10f;
            return new Vector2(n * charWidth, fontSize > 0 ? fontSize + 6 : 20f);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }
}
