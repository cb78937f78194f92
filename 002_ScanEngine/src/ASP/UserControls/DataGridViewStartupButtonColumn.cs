using System.Windows.Forms;

namespace ASP.UserControls
{
    /// <summary>
    /// Button column of the startup list; its cells are DataGridViewStartupButtonCell.
    /// </summary>
    public class DataGridViewStartupButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewStartupButtonColumn()
        {
            this.CellTemplate = new DataGridViewStartupButtonCell();
        }
    }
}
