/*
 * Draws a square checkbox centred in a grid column header and toggles it when a click lands inside
 * the box. Paint stores the box rectangle and the cell origin in fields. OnMouseClick reads those
 * fields to test the click, so before the first paint the box is an empty rectangle and no click
 * hits it. Each toggle raises OnCheckBoxClicked with the new state and then repaints the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace MilleFSEDownloader
{
    public class DataGridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private Point checkBoxLocation;
        private Size checkBoxSize;
        /// <summary>
        /// Holds the state that Paint draws and that only OnMouseClick flips.
        /// </summary>
        private bool _checked;

        private Point _cellLocation;
        private System.Windows.Forms.VisualStyles.CheckBoxState _cbState = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;

        public event Action<bool> OnCheckBoxClicked;

        public DataGridViewCheckBoxHeaderCell()
        {
            Value = "";
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds,
            Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            using (var b = new SolidBrush(cellStyle.BackColor))
            {
                graphics.FillRectangle(b, cellBounds);
            }

            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            // Draw square checkbox
            const int boxSize = 12;
            // Centres the box in the cell: a cell 100 wide at X 0 gives boxX = (100 - 12) / 2 =
            // 44.
            var boxX = cellBounds.X + (cellBounds.Width - boxSize) / 2;
            var boxY = cellBounds.Y + (cellBounds.Height - boxSize) / 2;
            var checkRect = new Rectangle(boxX, boxY, boxSize, boxSize);

            // Fill & border
            graphics.FillRectangle(Brushes.White, checkRect);
            using (var p = new Pen(Color.Black, 2))
            {
                graphics.DrawRectangle(p, checkRect);
            }

            if (_checked)
            {
                using (var font = new Font("Segoe UI", 12, FontStyle.Bold))
                {
                    var checkmark = "✓";
                    var textSize = graphics.MeasureString(checkmark, font);
                    var x = checkRect.X + (checkRect.Width - textSize.Width) / 2;
                    var y = checkRect.Y + (checkRect.Height - textSize.Height) / 2;
                    graphics.DrawString(checkmark, font, Brushes.Black, x, y);
                }
            }

            // These are refreshed on every paint, so the hit test follows the header when columns
            // are resized or scrolled.
            checkBoxLocation = checkRect.Location;
            checkBoxSize = checkRect.Size;

            _cellLocation = cellBounds.Location;
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The mouse position is relative to the cell, so adding the cell origin from the last
            // paint puts it in the same grid coordinates as the stored box.
            Point p = new Point(e.X + _cellLocation.X, e.Y + _cellLocation.Y);
            Rectangle r = new Rectangle(checkBoxLocation, checkBoxSize);

            if (r.Contains(p))
            {
                _checked = !_checked;
                OnCheckBoxClicked?.Invoke(_checked);
                // The event fires before the repaint, so handlers see the new state before the
                // checkmark changes on screen.
                DataGridView.InvalidateCell(this);
            }

            // The base handler still runs for every click, whether or not it hit the box.
            base.OnMouseClick(e);
        }
    }
}
