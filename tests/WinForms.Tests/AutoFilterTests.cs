using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataGridViewAutoFilter;
using Xunit;

// Mono's drawing library is not safe to use from several threads at once: one window test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinForms.Tests
{
    public class AutoFilterTests
    {
        private static DataGridView Grid(Form form)
        {
            var table = new DataTable();
            table.Columns.Add("Cognome");
            table.Columns.Add("Tipo");
            table.Rows.Add("Rossi", "Referto");
            table.Rows.Add("Bianchi", "Ricetta");
            table.Rows.Add("Rossi", "Ricetta");
            table.Rows.Add("Verdi", "Referto");
            var grid = new DataGridView { AutoGenerateColumns = false, AllowUserToAddRows = false };
            foreach (DataColumn c in table.Columns)
                grid.Columns.Add(new DataGridViewAutoFilterTextBoxColumn { Name = c.ColumnName, HeaderText = c.ColumnName, DataPropertyName = c.ColumnName });
            form.Controls.Add(grid);
            form.CreateControl();
            grid.DataSource = new BindingSource { DataSource = table };
            return grid;
        }

        private static DataGridViewAutoFilterColumnHeaderCell Header(DataGridView grid, int column) =>
            (DataGridViewAutoFilterColumnHeaderCell)grid.Columns[column].HeaderCell;

        [Fact]
        public void ChosenValueLeavesOnlyMatchingRowsUntilRemoved()
        {
            using (var form = new Form())
            {
                var grid = Grid(form);
                var header = Header(grid, 0);
                header.PopulateFilters();
                header.UpdateFilter("Rossi");

                Assert.Equal(new[] { "Rossi", "Rossi" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                Assert.Equal("2 of 4 records found", DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(grid));

                DataGridViewAutoFilterColumnHeaderCell.RemoveFilter(grid);
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal(string.Empty, DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(grid));
            }
        }

        [Fact]
        public void OtherColumnsListsOnlyValuesTheFilterLeavesAndFiltersCombine()
        {
            using (var form = new Form())
            {
                var grid = Grid(form);
                Header(grid, 1).PopulateFilters();
                Header(grid, 1).UpdateFilter("Ricetta");
                var cognome = Header(grid, 0);
                cognome.PopulateFilters();

                Assert.Equal(new[] { "(Tutti)", "Bianchi", "Rossi" }, cognome.filters.Keys.Cast<string>());
                cognome.UpdateFilter("Rossi");
                Assert.Equal(1, grid.Rows.Count);
                cognome.UpdateFilter("(Tutti)");
                Assert.Equal(2, grid.Rows.Count);
            }
        }
    }
}
