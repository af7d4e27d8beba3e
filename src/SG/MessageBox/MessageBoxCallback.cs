namespace SG.MessageBox
{
    /// <summary>
    /// Told which button closed the message box.
    /// </summary>
    public delegate bool MessageBoxCallback(DialogResult result);
}
