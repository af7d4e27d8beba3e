/*
 * The value a MessageBoxCallback receives: which message box button was chosen.
 */
namespace SG.MessageBox
{
    public enum DialogResult
    {
        None,
        OK,
        Yes,
        No
    }
}
