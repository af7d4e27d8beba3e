/*
 * The button sets a message box offers; their results are DialogResult values.
 */
namespace SG.MessageBox
{
    public enum MessageBoxButtons
    {
        OK,
        YesNo
    }
}
