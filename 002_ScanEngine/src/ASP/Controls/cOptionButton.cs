namespace System.Windows.Forms
{
    /// <summary>
    /// The option button of the settings pages; it draws and checks like a RadioButton, so the
    /// option buttons of one container exclude each other.
    /// </summary>
    public class cOptionButton : RadioButton
    {
    }
}
