/*
 * Reads the command-line options, starts the game on a scene, then runs a script of commands read
 * from standard input one line at a time. Each command is echoed with "> ", and any answer is
 * printed after it. Commands act through Host and Engine. Most are followed by one frame so their
 * effect takes hold before the next line. wait runs its own frames, and show runs none.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- [--server URL] [--seed N] [--facebook] [SCENE]
    /// then one command a line: click NAME, drag DY, gui TEXT, type TEXT, send OBJECT METHOD [ARG],
    /// wait SECONDS, scene NAME, show NAME, quit.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = Host.DefaultServer;
            // Defaults: the MainGame scene, no seed and Host.DefaultServer.
            string scene = SGScenes.MainGame;
            int? seed = null;
            bool facebook = false;
            // Anything that isn't an option is taken as the scene, and the last one wins. "--seed
            // 7 X" gives seed 7 and scene X.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--server") server = args[++i];
                else if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else if (args[i] == "--facebook") facebook = true;
                else scene = args[i];
            }
            Host.Start(scene, server, seed, facebook);

            string line;
            // Input ends when ReadLine returns null, and Main then returns 0, as quit does.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                // The line is split into at most two parts, so the argument keeps its spaces:
                // "type hello world" gives arg "hello world".
                string[] parts = line.Split(new[] { ' ' }, 2);
                string arg = parts.Length > 1 ? parts[1] : string.Empty;
                string answer = null;
                switch (parts[0])
                {
                    case "click":
                        answer = Host.Click(arg);
                        Engine.Frame();
                        break;
                    case "drag":
                        // Invariant culture makes "0.5" parse the same way in every locale.
                        Engine.Drag(float.Parse(arg, CultureInfo.InvariantCulture));
                        Engine.Frame();
                        break;
                    case "gui":
                        Engine.PressGuiButton(arg);
                        Engine.Frame();
                        break;
                    case "type":
                        Engine.TypeGuiText(arg);
                        Engine.Frame();
                        break;
                    case "send":
                        answer = Send(arg);
                        Engine.Frame();
                        break;
                    case "wait":
                        // No extra frame is run here, because Wait runs its own.
                        Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "scene":
                        SceneManager.instance.LoadSceneWithLoading(arg);
                        Engine.Frame();
                        break;
                    case "show":
                        // show only reads state, so no frame follows it.
                        answer = Host.Show(arg);
                        break;
                    case "quit":
                        return 0;
                    default:
                        answer = "unknown command " + parts[0];
                        break;
                }
                // A null answer means the command worked, and nothing is printed.
                if (answer != null) Console.WriteLine(answer);
            }
            return 0;
        }

        /// <summary>What a native plug-in's UnitySendMessage does: OBJECT METHOD [ARG].</summary>
        static string Send(string arg)
        {
            // The argument is split into at most three parts, so ARG keeps its spaces: "Obj Method
            // a b" gives method "Method" and ARG "a b".
            string[] parts = arg.Split(new[] { ' ' }, 3);
            if (parts.Length < 2) return "send OBJECT METHOD [ARG]";
            // InAppPurcharseFinish is refused with a message and never sent.
            if (parts[1] == "InAppPurcharseFinish") return "purchases are answered by the billing stand-in only";
            // GameObject.Find sees only active objects, hence the wording of the reply.
            GameObject target = GameObject.Find(parts[0]);
            if (target == null) return "no active object " + parts[0];
            // Without DontRequireReceiver, Unity reports an error when no component has the
            // method.
            target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : string.Empty);
            return null;
        }
    }
}
