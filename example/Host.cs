using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>What the Unity player and its input do for the game: start it, run frames, deliver
    /// clicks (as NGUI's UICamera does) and show what is on screen.</summary>
    public static class Host
    {
        public const string DefaultServer = "http://127.0.0.1:8080/webservice/index.php";

        /// <summary>Starts the game on a scene; the network config's address is pointed at server
        /// after its Awake, so the game's own addresses are never called.</summary>
        public static void Start(string scene, string server, int? seed, bool facebook)
        {
            Scenes.Register();
            if (seed.HasValue)
            {
                SGUtil.rand = new System.Random(seed.Value);
                UnityEngine.Random.InitState(seed.Value);
            }
            if (facebook) FacebookAndroid.login();
            SceneManager.instance.LoadSceneWithLoading(scene);
            Engine.Frame();
            MessageManager.networkConfig.ServerUrl = server;
        }

        /// <summary>Runs frames for that much game time, each given its real 1/30 s, so that
        /// answers from the network arrive as they would.</summary>
        public static void Wait(float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= Math.Round(seconds / Time.deltaTime); i++)
            {
                Engine.Frame();
                int ahead = (int)(i * 1000 * Time.deltaTime - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
        }

        /// <summary>The objects named name, or whose path ends with it ("Parent/Name"); active ones first.</summary>
        public static List<GameObject> Find(string path)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Objects())
            {
                if (Engine.PathEndsWith(go, path)) found.Add(go);
            }
            found.Sort((a, b) => b.activeInHierarchy.CompareTo(a.activeInHierarchy));
            return found;
        }

        /// <summary>An NGUI click: the active object becomes UICamera.selectedObject and gets OnClick.</summary>
        public static string Click(string path)
        {
            List<GameObject> found = Find(path);
            if (found.Count == 0 || !found[0].activeInHierarchy) return "no active object " + path;
            GameObject target = found[0];
            UIImageButton button = target.GetComponent<UIImageButton>();
            if (button != null && !button.isEnabled) return path + " is disabled";
            UICamera.selectedObject = target;
            target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            return null;
        }

        /// <summary>The object and its children: active state, label texts, sprite names.</summary>
        public static string Show(string path)
        {
            List<GameObject> found = Find(path);
            if (found.Count == 0) return "no object " + path;
            StringBuilder text = new StringBuilder();
            Describe(found[0], 0, text);
            return text.ToString().TrimEnd();
        }

        static void Describe(GameObject go, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(go.name).Append(go.activeInHierarchy ? " [on]" : " [off]");
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null) text.Append(" sprite=").Append(sprite.spriteName);
            text.AppendLine();
            foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, text);
        }
    }
}
