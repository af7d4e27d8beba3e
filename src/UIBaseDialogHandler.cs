using UnityEngine;

/// <summary>
/// A script on a dialog panel that GuiManager tells when the panel is shown.
/// </summary>
public class UIBaseDialogHandler : MonoBehaviour
{
    public virtual void InitTween(GUIDialogBase dialog)
    {
    }

    public virtual void OnBeginShow(object parameter)
    {
    }
}
