/*
 * Shows a DataTable of mail records in a virtual-mode grid, with a search box and a total-count
 * label above it. The constructor builds grid columns from the table's schema, and AssignDataTable
 * later binds the rows. The public update methods marshal themselves onto the grid's thread before
 * touching controls. A search builds a filtered copy in m_searchTable and binds that instead, and
 * an empty search binds m_RecordTable again. Both paths raise showFirstRowData after the grid is
 * rebound.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent.Model;
using RalneLio.Tools.OutlookComponent.View;

namespace RalneLio.Tools.OutlookComponent.View
{
    public partial class PageControl : UserControl
    {

        public event ShowFirstRow showFirstRowData;
        public delegate void ShowFirstRow();
        int m_RecordCount;
        DataTable m_RecordTable;
        DataTable m_searchTable;
        /// <summary>
        /// Records which table, full or search result, is currently bound to the grid.
        /// </summary>
        TableType tableType;

        /// <summary>
        /// Start empty before any sort has been applied.
        /// </summary>
        string m_prevColName = "";
        string m_prevDirection = "";


        /// <summary>
        /// Only builds the columns and the count; rows reach the grid once AssignDataTable passes
        /// the table to SetVirtualDataSource.
        /// </summary>
        public PageControl(DataTable p_DataTable)
        {
            InitializeComponent();
            
            m_RecordCount = p_DataTable.Rows.Count;
            sysLabelRowCount.Text = "TOTAL COUNT(" + m_RecordCount + ")"; 
                  
            DataGridViewColumn gridColumn = null;
            m_RecordTable = p_DataTable;
            foreach (DataColumn ldataCol in p_DataTable.Columns)
            {

                // The column type follows the DataColumn type: bool gives a checkbox, Image or
                // Bitmap an image cell, anything else a text box.
                if (ldataCol.DataType == typeof(bool))
                {
                    gridColumn = new DataGridViewCheckBoxColumn();
                }
                else if (ldataCol.DataType == typeof(Image) || ldataCol.DataType == typeof(Bitmap))
                {
                    gridColumn = new DataGridViewImageColumn();
                    // A null NullValue lets empty image cells draw nothing.
                    gridColumn.DefaultCellStyle.NullValue = null;
                }
                else
                {
                    gridColumn = new DataGridViewTextBoxColumn();
                }



                // "Select All" and Bitmap columns become fixed 20-pixel, unnamed, centered columns
                // the user can't resize.
                if (ldataCol.ColumnName == "Select All" || ldataCol.DataType == typeof(Bitmap))
                {
                    gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    gridColumn.Name = ldataCol.ColumnName;
                    gridColumn.HeaderText = "";
                    gridColumn.Width = 20;
                    gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    gridColumn.Resizable = DataGridViewTriState.False;
                }
                else
                {
                    gridColumn.Name = ldataCol.ColumnName;
                }

                // Convert.ToBoolean on a missing property (null) gives false, so the column stays
                // visible unless "Hidden" is set true.
                if (Convert.ToBoolean(ldataCol.ExtendedProperties["Hidden"]))
                {
                    gridColumn.Visible = false;
                }

                if (ldataCol.ColumnName.Equals("Tag"))
                {
                    gridColumn.Visible = false;
                }

                sysDataGridViewMails.Columns.Add(gridColumn);

            }

        }
        public void AssignDataTable(DataTable p_DataTable)
        {
            try
            {
                // Called from another thread, this re-invokes itself on the grid's thread and
                // returns, so the body runs once, on the UI thread.
                if (sysDataGridViewMails.InvokeRequired)
                {
                    this.sysDataGridViewMails.Invoke(new m_AssignDataTable(AssignDataTable), new object[] { p_DataTable });
                    return;
                }
                m_RecordTable = p_DataTable;
                m_RecordCount = m_RecordTable.Rows.Count;
                sysLabelRowCount.Text = "TOTAL COUNT(" + m_RecordCount + ")"; 
                sysDataGridViewMails.SetVirtualDataSource(m_RecordTable);
                tableType = TableType.RecordTable;

            }
            catch (Exception)
            {
            }

        }

       
        /// <summary>
        /// Asks the grid to redraw, then recounts m_RecordTable; the count shown is the full
        /// table's even while search results are bound.
        /// </summary>
        public void UpdateMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    this.sysDataGridViewMails.Invoke(new m_Refresh(UpdateMailsViewUserCtrl));
                    return;
                }
                 sysDataGridViewMails.UpdateSysGridView();
                m_RecordCount = m_RecordTable.Rows.Count;
                sysLabelRowCount.Text = "TOTAL COUNT(" + m_RecordCount + ")"; 


            }
            catch (Exception)
            {
            }
        }

        private delegate void m_Refresh();
        private delegate void m_Clear();

        /// <summary>
        /// Only empties the grid's rows; m_RecordTable and the count label are left unchanged.
        /// </summary>
        public void ClearMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    this.sysDataGridViewMails.Invoke(new m_Clear(ClearMailsViewUserCtrl));
                    return;
                }
                sysDataGridViewMails.Rows.Clear();
             
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets just the counter and label; the bound table keeps its rows.
        /// </summary>
        public void setCountToZero()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    this.sysDataGridViewMails.Invoke(new SetCount(setCountToZero));
                    return;
                }
            
                m_RecordCount = 0;
                sysLabelRowCount.Text = "TOTAL COUNT(" + m_RecordCount + ")";
              
            
            }
            catch (Exception)
            {
            }
        }

        private delegate void SetCount();

        private delegate void m_AssignDataTable(DataTable p_Dt);

        /// <summary>
        /// An empty box restores the full table; other text becomes a LIKE filter OR-ed across
        /// every string column of m_RecordTable.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                string searchQuery = null;

                if (txtSearch.Text == null || txtSearch.Text == "")
                {
                    this.m_searchTable = null;
                    sysDataGridViewMails.SetVirtualDataSource(m_RecordTable);
                    tableType = TableType.RecordTable;
                    showFirstRowData();
                    sysLabelRowCount.Text = "TOTAL COUNT(" + m_RecordTable.Rows.Count + ")"; 
                }
                else
                {
                    this.m_searchTable = new DataTable();

                    DataRow[] foundRows;

                    foreach (DataColumn column in this.m_RecordTable.Columns)
                    {
                        if (column.DataType == typeof(string))
                        {
                            // For columns Subject and From and the text "a%b" this appends "
                            // ([Subject] LIKE '%a[%]b%') OR" and then the same for From.
                            searchQuery += " ([" + column.ColumnName + "] LIKE '%" + EscapeLikeValue(this.txtSearch.Text.Trim()) + "%') OR";

                        }

                        // Every column, string or not, is copied so imported rows keep the full
                        // schema.
                        m_searchTable.Columns.Add(column.ColumnName, column.DataType);
                    }

                    if (!string.IsNullOrEmpty(searchQuery))
                        searchQuery = searchQuery.Substring(0, searchQuery.Length - 2);
                    foundRows = this.m_RecordTable.Select(searchQuery);
                    this.m_searchTable.Clear();
                    // The empty search table is bound before rows are imported, and the grid is
                    // updated after each row.
                    sysDataGridViewMails.SetVirtualDataSource(this.m_searchTable);
                    tableType = TableType.SearchTable;
                    foreach (DataRow row in foundRows)
                    {
                        this.m_searchTable.ImportRow(row);
                        sysDataGridViewMails.UpdateSysGridView();
                    }
                    showFirstRowData();
                    sysLabelRowCount.Text = "TOTAL COUNT(" + m_searchTable.Rows.Count + ")"; 
                }

            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Makes user text literal inside a DataTable LIKE pattern: brackets, % and * are wrapped
        /// in brackets, and a single quote is doubled. For example, "50%'s" becomes "50[%]''s".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '[':
                    case ']':
                    case '%':
                    case '*':
                        escaped.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        escaped.Append("''");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            return escaped.ToString();
        }
              
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter ('\r') runs the same search as the Go button.
                if (e.KeyChar == '\r')
                    btnGo_Click(sender, e);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sorts through the DefaultView and replaces the caller's reference with a new sorted
        /// table; the original table object keeps its row order.
        /// </summary>
        private void ResortTable(ref DataTable p_objDT, string sortColNameAndDir)
        {

            p_objDT.DefaultView.Sort = sortColNameAndDir;
            p_objDT = p_objDT.DefaultView.ToTable();

        }

        private void sysDataGridViewMails_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Sorts by the header text, which is empty for the "Select All" and Bitmap columns.
            sysDataGridViewMails.sortGridViewTable(sysDataGridViewMails.Columns[e.ColumnIndex].HeaderText);
         
        }


    }
}
