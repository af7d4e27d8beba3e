using UnityEngine;

/// <summary>
/// The dialogs of the scene and the camera of the user interface.
/// </summary>
public class GuiManager : SingletonMono<GuiManager>
{
    public Camera uiCamera;

    public GUIDialogBase guiBigWinHandler;
    public GUIDialogBase guiCongradHander;
    public GUIDialogBase guiLevelUpHander;
    public GUIDialogBase guiConvert;
    public GUIDialogBase guiHelpDialogHanger;
    public GUIDialogBase guiInbox;
    public GUIDialogBase guiMailFriendListDialog;
    public GUIDialogBase guiMiniGameDialog;

    public static void ShowPanel(GUIDialogBase dialog)
    {
        ShowPanel(dialog, null);
    }

    /// <summary>
    /// Shows the dialog, lets each of its handlers set up its tween and begin with the parameter,
    /// then plays the dialog's "show" tween if it has one.
    /// </summary>
    public static void ShowPanel(GUIDialogBase dialog, object parameter)
    {
        dialog.gameObject.SetActiveRecursively(true);
        foreach (UIBaseDialogHandler handler in dialog.GetComponents<UIBaseDialogHandler>())
        {
            handler.InitTween(dialog);
            handler.OnBeginShow(parameter);
        }
        SGUtil.DoTween("show", dialog.gameObject, dialog.gameObject);
    }

    public static void HidePanel(GUIDialogBase dialog)
    {
        dialog.gameObject.SetActiveRecursively(false);
    }
}
