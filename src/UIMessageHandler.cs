using UnityEngine;

/// <summary>
/// The text of an inbox message in the message view.
/// </summary>
public class UIMessageHandler : MonoBehaviour
{
    public UILabel messageLabel;

    public void InitMessage(string id)
    {
        MessageViewObject message;
        if (Singleton<InboxManager>.instance.getItemData().TryGetValue(id, out message))
        {
            messageLabel.text = message.message;
        }
    }
}
