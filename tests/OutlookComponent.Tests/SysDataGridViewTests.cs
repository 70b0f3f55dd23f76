/*
 * Checks that SysDataGridView, given a DataTable through SetVirtualDataSource, shows rows added
 * later once UpdateSysGridView runs. It also checks that sortGridViewTable sorts by a header's
 * text, reverses on a repeat call and leaves the order unchanged for the blank image header.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using Xunit;

namespace OutlookComponent.Tests
{
    public class SysDataGridViewTests
    {
        private static string Cells(SysDataGridView p_Grid, string p_ColumnName)
        {
            // Joins a column's cell values with commas so a whole column compares as one string,
            // such as "b,a,c".
            return string.Join(",", p_Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[p_ColumnName].Value));
        }

        [Fact]
        public void ShowsTheTablesRowsAndSortsByTheClickedHeaderThenReverses()
        {
            DataTable l_Table = new DataTable();
            l_Table.Columns.Add("Image", typeof(Bitmap));
            l_Table.Columns.Add("Subject", typeof(string));
            l_Table.Columns.Add("Tag", typeof(object));
            SysDataGridView l_Grid = new SysDataGridView();
            // This keeps the new-row placeholder out of Rows, so Cells sees only table rows.
            l_Grid.AllowUserToAddRows = false;
            // Columns as PageControl builds them: named after the table, the image header blank.
            l_Grid.Columns.Add(new DataGridViewImageColumn { Name = "Image", HeaderText = "" });
            l_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Subject" });
            l_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Tag" });

            // The source is set before any rows exist, and the rows added next appear only after
            // UpdateSysGridView.
            l_Grid.SetVirtualDataSource(l_Table);
            l_Table.Rows.Add(null, "b", "b.msg");
            l_Table.Rows.Add(null, "a", "a.msg");
            l_Table.Rows.Add(null, "c", "c.msg");
            l_Grid.UpdateSysGridView();
            Assert.Equal("b,a,c", Cells(l_Grid, "Subject"));
            Assert.Equal("b.msg,a.msg,c.msg", Cells(l_Grid, "Tag"));

            // Column 0's header is blank, so this sort must leave the order as it was.
            l_Grid.sortGridViewTable(l_Grid.Columns[0].HeaderText);
            Assert.Equal("b,a,c", Cells(l_Grid, "Subject"));
            l_Grid.sortGridViewTable(l_Grid.Columns[1].HeaderText);
            Assert.Equal("a,b,c", Cells(l_Grid, "Subject"));
            // Tag cells must move with their rows when sorting by Subject.
            Assert.Equal("a.msg,b.msg,c.msg", Cells(l_Grid, "Tag"));
            // A second call on the same header reverses the order.
            l_Grid.sortGridViewTable(l_Grid.Columns[1].HeaderText);
            Assert.Equal("c,b,a", Cells(l_Grid, "Subject"));
        }
    }
}
