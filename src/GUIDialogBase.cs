using UnityEngine;

/// <summary>
/// The root of a dialog panel; GuiManager shows and hides it.
/// </summary>
public class GUIDialogBase : MonoBehaviour
{
}
