using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    /// <summary>
    /// Column header with a drop-down button listing "(Tutti)" and the distinct values the other
    /// columns' filters leave. The chosen value becomes this column's part of the Filter of the
    /// BindingSource the grid is bound to; the parts of all such headers are joined with AND.
    /// Written from its caller (MilleImporter's report grid).
    /// </summary>
    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private const string ALL = "(Tutti)";
        private const int BUTTON_WIDTH = 16;

        /// <summary>Shown text -> filter expression of this column ("(Tutti)" -> empty).</summary>
        public OrderedDictionary filters = new OrderedDictionary();

        /// <summary>The shown text last chosen, null when none.</summary>
        public string selectedFilterValue;

        private string columnFilter = string.Empty;
        private ListBox dropDown;

        public bool FilteringEnabled { get; set; } = true;

        private BindingSource Source => DataGridView?.DataSource as BindingSource;

        /// <summary>Rebuilds the list from the rows the other columns' filters leave.</summary>
        public void PopulateFilters()
        {
            filters = new OrderedDictionary { { ALL, string.Empty } };
            var table = ((Source?.List as DataView)?.Table) ?? Source?.DataSource as DataTable;
            var name = OwningColumn?.DataPropertyName;
            if (table == null || string.IsNullOrEmpty(name) || !table.Columns.Contains(name)) return;

            var view = new DataView(table) { RowFilter = CombinedFilter(DataGridView, this) };
            var values = view.Cast<DataRowView>().Select(r => r[name]).Where(v => v != null && v != DBNull.Value && v.ToString() != string.Empty)
                             .Distinct().OrderBy(v => v).ToList();
            var style = OwningColumn.DefaultCellStyle;
            foreach (var value in values)
            {
                var text = value is IFormattable formattable && !string.IsNullOrEmpty(style.Format) ? formattable.ToString(style.Format, style.FormatProvider) : value.ToString();
                if (!filters.Contains(text)) filters.Add(text, $"[{name.Replace("]", "\\]")}] = {Literal(value)}");
            }
        }

        /// <summary>Applies the value shown as text; "(Tutti)" or an unknown text removes this column's filter.</summary>
        public void UpdateFilter(string text)
        {
            columnFilter = (text != null && filters.Contains(text)) ? (string)filters[text] : string.Empty;
            selectedFilterValue = columnFilter.Length > 0 ? text : null;
            if (Source != null) Source.Filter = CombinedFilter(DataGridView, null);
            DataGridView?.InvalidateCell(this);
        }

        /// <summary>Opens the value list under the header.</summary>
        public void ShowDropDownList()
        {
            var grid = DataGridView;
            if (grid == null || !FilteringEnabled || Source == null) return;
            PopulateFilters();
            HideDropDownList();

            var bounds = grid.GetCellDisplayRectangle(ColumnIndex, -1, false);
            dropDown = new ListBox { IntegralHeight = true, Font = grid.Font };
            foreach (string text in filters.Keys) dropDown.Items.Add(text);
            dropDown.SelectedItem = selectedFilterValue ?? ALL;
            dropDown.Bounds = new Rectangle(bounds.Left, bounds.Bottom, Math.Max(bounds.Width, 120),
                                            Math.Min(dropDown.ItemHeight * (filters.Count + 1), grid.ClientSize.Height - bounds.Bottom));
            dropDown.MouseClick += (s, e) => CommitDropDown();
            dropDown.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) CommitDropDown();
                else if (e.KeyCode == Keys.Escape) HideDropDownList();
            };
            dropDown.LostFocus += (s, e) => HideDropDownList();
            grid.Controls.Add(dropDown);
            dropDown.BringToFront();
            dropDown.Focus();
        }

        /// <summary>"N of M records found" while any filter is set, else empty.</summary>
        public static string GetFilterStatus(DataGridView dataGridView)
        {
            var source = dataGridView?.DataSource as BindingSource;
            if (string.IsNullOrEmpty(source?.Filter)) return string.Empty;
            var total = (source.List as DataView)?.Table.Rows.Count ?? source.Count;
            return $"{source.Count} of {total} records found";
        }

        /// <summary>Removes every column's filter.</summary>
        public static void RemoveFilter(DataGridView dataGridView)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.HeaderCell is DataGridViewAutoFilterColumnHeaderCell cell)
                {
                    cell.columnFilter = string.Empty;
                    cell.selectedFilterValue = null;
                }
            }
            if (dataGridView.DataSource is BindingSource source) source.RemoveFilter();
            dataGridView.Invalidate();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState,
                                      object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
                                      DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (FilteringEnabled && Source != null)
            {
                ControlPaint.DrawComboButton(graphics, ButtonBounds(cellBounds), columnFilter.Length > 0 ? ButtonState.Checked : ButtonState.Normal);
            }
        }

        /// <summary>A header click opens the list when on the button, else sorts by this column.</summary>
        internal void OnHeaderClick()
        {
            var grid = DataGridView;
            var point = grid.PointToClient(Control.MousePosition);
            if (FilteringEnabled && Source != null && ButtonBounds(grid.GetCellDisplayRectangle(ColumnIndex, -1, false)).Contains(point))
            {
                ShowDropDownList();
            }
            else if (Source?.SupportsSorting == true)
            {
                grid.Sort(OwningColumn, SortGlyphDirection == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            }
        }

        private void CommitDropDown()
        {
            var text = dropDown?.SelectedItem as string;
            HideDropDownList();
            UpdateFilter(text);
        }

        private void HideDropDownList()
        {
            if (dropDown == null) return;
            var list = dropDown;
            dropDown = null;
            list.Parent?.Controls.Remove(list);
            list.Dispose();
            DataGridView?.Focus();
        }

        private static Rectangle ButtonBounds(Rectangle cellBounds) =>
            new Rectangle(cellBounds.Right - BUTTON_WIDTH - 3, cellBounds.Top + (cellBounds.Height - BUTTON_WIDTH) / 2, BUTTON_WIDTH, BUTTON_WIDTH);

        private static string CombinedFilter(DataGridView grid, DataGridViewAutoFilterColumnHeaderCell except) =>
            string.Join(" AND ", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell as DataGridViewAutoFilterColumnHeaderCell)
                                     .Where(h => h != null && h != except && h.columnFilter.Length > 0).Select(h => "(" + h.columnFilter + ")"));

        private static string Literal(object value)
        {
            if (value is DateTime date) return "#" + date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
            var code = Type.GetTypeCode(value.GetType());
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal) return Convert.ToString(value, CultureInfo.InvariantCulture);
            return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}
