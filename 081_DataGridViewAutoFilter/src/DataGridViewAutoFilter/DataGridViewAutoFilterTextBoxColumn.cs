using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    /// <summary>
    /// A text column whose header offers a drop-down list of the column's values; picking one
    /// filters the bound BindingSource. Written from its caller (MilleImporter's report grid).
    /// </summary>
    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
        private DataGridView grid;

        public DataGridViewAutoFilterTextBoxColumn()
        {
            HeaderCell = new DataGridViewAutoFilterColumnHeaderCell();
            SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>Shows or hides the header's drop-down button.</summary>
        public bool FilteringEnabled
        {
            get => ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).FilteringEnabled;
            set => ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).FilteringEnabled = value;
        }

        // Header clicks are taken from the grid's event, which every WinForms runtime raises.
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (grid != null) grid.ColumnHeaderMouseClick -= Grid_ColumnHeaderMouseClick;
            grid = DataGridView;
            if (grid != null) grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == Index && e.Button == MouseButtons.Left) (HeaderCell as DataGridViewAutoFilterColumnHeaderCell)?.OnHeaderClick();
        }
    }
}
