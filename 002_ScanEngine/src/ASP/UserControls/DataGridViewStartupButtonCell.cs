using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ASP.UserControls
{
    /// <summary>
    /// Button cell of the startup list. The button is drawn inset in the cell in ButtonState;
    /// XPos, YPos, Width and Height give its place inside the cell, as last drawn, for the mouse
    /// handlers of the grid. Enabled holds the state of the row's item (false for a disabled item,
    /// whose button offers to enable it); the button stays clickable either way.
    /// </summary>
    public class DataGridViewStartupButtonCell : DataGridViewButtonCell
    {
        private const int BUTTON_MARGIN_X = 5;
        private const int BUTTON_MARGIN_Y = 3;

        private PushButtonState m_eButtonState = PushButtonState.Normal;
        private bool m_bEnabled = true;

        public PushButtonState ButtonState
        {
            get { return m_eButtonState; }
            set
            {
                if (m_eButtonState != value)
                {
                    m_eButtonState = value;
                    InvalidateCell();
                }
            }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                m_bEnabled = value;
                InvalidateCell();
            }
        }

        public int XPos { get; private set; }
        public int YPos { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public override object Clone()
        {
            DataGridViewStartupButtonCell oCell = (DataGridViewStartupButtonCell)base.Clone();
            oCell.m_eButtonState = m_eButtonState;
            oCell.m_bEnabled = m_bEnabled;
            return oCell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Background, border and selection as usual; the button itself is drawn below.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
                       paintParts & ~(DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground));

            XPos = BUTTON_MARGIN_X;
            YPos = BUTTON_MARGIN_Y;
            Width = Math.Max(0, cellBounds.Width - 2 * BUTTON_MARGIN_X);
            Height = Math.Max(0, cellBounds.Height - 2 * BUTTON_MARGIN_Y);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && Width > 0 && Height > 0)
            {
                Rectangle rcButton = new Rectangle(cellBounds.X + XPos, cellBounds.Y + YPos, Width, Height);
                ButtonRenderer.DrawButton(graphics, rcButton, Convert.ToString(formattedValue), cellStyle.Font, false, m_eButtonState);
            }
        }

        private void InvalidateCell()
        {
            if (this.DataGridView != null && this.RowIndex >= 0 && this.ColumnIndex >= 0)
            {
                this.DataGridView.InvalidateCell(this);
            }
        }
    }
}
