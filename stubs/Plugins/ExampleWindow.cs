// Stand-in for Soomla's store example window (outside code, no registry serves it): a window object
// whose label shows the log messages written since it opened.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store.Example
{
    public class ExampleWindow : MonoBehaviour
    {
        readonly List<string> lines = new List<string>();
        UILabel log;

        public static void OpenWindow()
        {
            GameObject window = new GameObject("ExampleWindow");
            window.AddComponent<ExampleWindow>().log = NGUITools.AddWidget<UILabel>(window);
            Application.logMessageReceived += window.GetComponent<ExampleWindow>().OnLog;
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            if (!this)
            {
                Application.logMessageReceived -= OnLog;
                return;
            }
            lines.Add(condition);
            log.text = string.Join("\n", lines);
        }
    }
}
