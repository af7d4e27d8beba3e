/*
 * Queues messages in a static queue and shows them one at a time on the dialog that woke last.
 * Show enqueues and, when nothing is up, displays the message at once. A click brings up the next
 * message before calling back, so a message shown from a callback goes behind those already
 * waiting.
 */
using System.Collections.Generic;
using SG.MessageBox;
using UnityEngine;

/// <summary>
/// The message box of the scene: a text, a caption and an OK button or Yes and No buttons. A message
/// shown while another is open waits its turn. A click on a button closes the box and tells the
/// callback which button it was.
/// </summary>
public class GUIMessageDialog : MonoBehaviour
{
    private class Message
    {
        public MessageBoxCallback callback;
        public string text;
        public string caption;
        public MessageBoxButtons buttons;
    }

    /// <summary>
    /// Set in Awake; until a dialog has woken, messages only wait in the queue.
    /// </summary>
    private static GUIMessageDialog current;
    private static Queue<Message> waiting = new Queue<Message>();

    public UILabel textLabel;
    public UILabel captionLabel;
    public GameObject BtnOK;
    public GameObject BtnYes;
    public GameObject BtnNo;

    private Message shown;

    void Awake()
    {
        current = this;
        // Messages queued before this dialog woke are dropped, and the box starts hidden.
        waiting.Clear();
        gameObject.SetActiveRecursively(false);
    }

    public static void Show(MessageBoxCallback callback, string text)
    {
        Show(callback, text, string.Empty, MessageBoxButtons.OK);
    }

    public static void Show(MessageBoxCallback callback, string text, string caption)
    {
        Show(callback, text, caption, MessageBoxButtons.OK);
    }

    public static void Show(MessageBoxCallback callback, string text, string caption, MessageBoxButtons buttons)
    {
        Debug.Log("MessageBox: " + caption + " " + text);
        waiting.Enqueue(new Message { callback = callback, text = text, caption = caption, buttons = buttons });
        // Only an idle box shows at once; otherwise the message waits for the clicks on those
        // ahead of it.
        if (current && current.shown == null)
        {
            current.ShowNext();
        }
    }

    private void ShowNext()
    {
        // With an empty queue shown becomes null and the box hides, which marks it idle for Show.
        shown = waiting.Count > 0 ? waiting.Dequeue() : null;
        gameObject.SetActiveRecursively(shown != null);
        if (shown == null)
        {
            return;
        }
        textLabel.text = shown.text;
        captionLabel.text = shown.caption;
        // A buttons value other than OK or YesNo leaves all three buttons hidden.
        BtnOK.SetActiveRecursively(shown.buttons == MessageBoxButtons.OK);
        BtnYes.SetActiveRecursively(shown.buttons == MessageBoxButtons.YesNo);
        BtnNo.SetActiveRecursively(shown.buttons == MessageBoxButtons.YesNo);
    }

    public void OnClick()
    {
        // Any selected object other than Yes or No, the OK button among them, gives OK.
        DialogResult result = DialogResult.OK;
        if (UICamera.selectedObject == BtnYes)
        {
            result = DialogResult.Yes;
        }
        else if (UICamera.selectedObject == BtnNo)
        {
            result = DialogResult.No;
        }
        Message closed = shown;
        // The next message goes up before the callback runs, so the callback sees the box in its
        // new state.
        ShowNext();
        if (closed != null && closed.callback != null)
        {
            closed.callback(result);
        }
    }
}
