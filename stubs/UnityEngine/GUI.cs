// Stand-in for Unity's immediate-mode GUI (Unity engine, not rebuilt): nothing is drawn; a button or
// text field answers what the host injected for this frame (Engine.PressGuiButton / TypeGuiText).
namespace UnityEngine
{
    public static class GUI
    {
        internal static string pressed;
        internal static string typed;

        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, GUIContent content)
        {
        }

        public static bool Button(Rect position, string text)
        {
            if (pressed != text) return false;
            pressed = null;
            return true;
        }

        public static string TextField(Rect position, string text)
        {
            if (typed == null) return text;
            string value = typed;
            typed = null;
            return value;
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public bool wordWrap;
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }
}
