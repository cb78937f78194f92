namespace System.Windows.Forms
{
    /// <summary>
    /// The add-on list of the browser cleaner; it draws and checks like a TreeView, its owner
    /// drawing the node text through DrawNode.
    /// </summary>
    public class cTreeView : TreeView
    {
    }
}
