/*
 * Builds GameObjects and attaches components in the shapes the game's scripts look for. Every
 * helper starts from Node. Add puts one component on a fresh node, and Label and Sprite set its
 * text or sprite name. Button adds a click message to a sprite, and ImageButton adds per-state
 * images on top of Button. Tween fills a tween component from key/value pairs, Dialog gives a node
 * the dialog base before the requested component, and Prefab loads a resource by path.
 */
using UnityEngine;

namespace Example
{
    /// <summary>Small helpers that make objects the way the Unity editor would lay them out.</summary>
    public static class Build
    {
        public static GameObject Node(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            // A null parent leaves the new object at the top of the hierarchy.
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        public static T Add<T>(string name, GameObject parent) where T : Component
        {
            // Each call makes its own new object named name, so two Add calls never share an
            // object.
            return Node(name, parent).AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent, string text)
        {
            UILabel label = Add<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, GameObject parent, string spriteName)
        {
            UISprite sprite = Add<UISprite>(name, parent);
            sprite.spriteName = spriteName;
            return sprite;
        }

        /// <summary>A button whose click sends function to target (or "OnClick", as NGUI handlers take it).</summary>
        public static GameObject Button(string name, GameObject parent, GameObject target, string function = "OnClick")
        {
            // The sprite is named after the button, so Button("Spin", ...) shows sprite "Spin".
            GameObject go = Sprite(name, parent, name).gameObject;
            UIButtonMessage message = go.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
            return go;
        }

        /// <summary>A button with an image for each state: prefix_01 normal, _02 pressed, _03 disabled.</summary>
        public static UIImageButton ImageButton(string name, GameObject parent, GameObject target, string function, string prefix)
        {
            // UIImageButton goes on the same object as Button's sprite and UIButtonMessage, and
            // its target is that sprite.
            UIImageButton button = Button(name, parent, target, function).AddComponent<UIImageButton>();
            button.target = button.GetComponent<UISprite>();
            button.normalSprite = prefix + "_01";
            button.pressedSprite = prefix + "_02";
            button.disableSprite = prefix + "_03";
            // The normal image is shown before any press, so prefix "help" starts on "help_01".
            button.target.spriteName = button.normalSprite;
            return button;
        }

        public static iTweenEvent Tween(GameObject go, string name, iTweenEvent.TweenType type, params object[] keysAndValues)
        {
            iTweenEvent tween = go.AddComponent<iTweenEvent>();
            tween.tweenName = name;
            tween.type = type;
            // Arguments alternate key then value: ("time", 0.5f) stores Values["time"] = 0.5f.
            // Keys must be strings and the count must be even, or the cast or the i + 1 index
            // fails.
            for (int i = 0; i < keysAndValues.Length; i += 2) tween.Values[(string)keysAndValues[i]] = keysAndValues[i + 1];
            return tween;
        }

        public static T Dialog<T>(string name, GameObject parent) where T : Component
        {
            GameObject go = Node(name, parent);
            // GUIDialogBase is added before T, so Scenes.Hide finds each dialog through it and
            // GuiManager fields can fetch it with GetComponent.
            go.AddComponent<GUIDialogBase>();
            return go.AddComponent<T>();
        }

        public static GameObject Prefab(string path)
        {
            return (GameObject)Resources.Load(path);
        }
    }
}
