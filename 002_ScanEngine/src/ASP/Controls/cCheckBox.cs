namespace System.Windows.Forms
{
    /// <summary>
    /// The check box of the settings pages; it draws and checks like a CheckBox.
    /// </summary>
    public class cCheckBox : CheckBox
    {
    }
}
