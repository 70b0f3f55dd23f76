using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Shows a DataTable one page at a time in a grid, with Previous/Next buttons and a page
    /// label below it. Rows added to the table (also from a worker thread) appear on their page.
    /// </summary>
    public class PagingControl : UserControl
    {
        #region Private Fields

        private const string CLASS_NAME = "PagingControl";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        private DataGridView m_DataGrid;
        private Button m_BtnPrevious;
        private Button m_BtnNext;
        private Label m_LblPage;
        private DataTable m_DataTable;
        private int m_PageSize;
        private int m_PageIndex;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Builds one grid column per table column (an image column for pictures) and shows the
        /// first page of p_PageSize rows.
        /// </summary>
        public PagingControl(DataTable p_DataTable, int p_PageSize)
        {
            m_DataTable = p_DataTable;
            m_PageSize = p_PageSize;

            m_DataGrid = new DataGridView();
            m_DataGrid.VirtualMode = true;
            m_DataGrid.ReadOnly = true;
            m_DataGrid.AllowUserToAddRows = false;
            m_DataGrid.RowHeadersVisible = false;
            m_DataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_DataGrid.Dock = DockStyle.Fill;
            foreach (DataColumn l_Column in m_DataTable.Columns)
            {
                DataGridViewColumn l_GridColumn;
                if (typeof(Image).IsAssignableFrom(l_Column.DataType))
                    l_GridColumn = new DataGridViewImageColumn();
                else
                    l_GridColumn = new DataGridViewTextBoxColumn();
                l_GridColumn.Name = l_Column.ColumnName;
                m_DataGrid.Columns.Add(l_GridColumn);
            }
            m_DataGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(DataGrid_CellValueNeeded);

            m_BtnPrevious = new Button();
            m_BtnPrevious.Text = "<";
            m_BtnPrevious.Click += new EventHandler(BtnPrevious_Click);
            m_LblPage = new Label();
            m_LblPage.AutoSize = true;
            m_LblPage.Anchor = AnchorStyles.Left;
            m_BtnNext = new Button();
            m_BtnNext.Text = ">";
            m_BtnNext.Click += new EventHandler(BtnNext_Click);
            FlowLayoutPanel l_Pager = new FlowLayoutPanel();
            l_Pager.Dock = DockStyle.Bottom;
            l_Pager.AutoSize = true;
            l_Pager.Controls.AddRange(new Control[] { m_BtnPrevious, m_LblPage, m_BtnNext });

            this.Controls.Add(m_DataGrid);
            this.Controls.Add(l_Pager);

            m_DataTable.RowChanged += new DataRowChangeEventHandler(DataTable_Changed);
            m_DataTable.RowDeleted += new DataRowChangeEventHandler(DataTable_Changed);
            m_DataTable.TableCleared += new DataTableClearEventHandler(DataTable_Changed);
            RefreshPage();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The grid that shows the current page.
        /// </summary>
        public DataGridView DataGrid
        {
            get { return m_DataGrid; }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Sets the grid's row count to the rows of the current page, updates the page label and
        /// enables the buttons that lead to another page.
        /// </summary>
        private void RefreshPage()
        {
            try
            {
                int l_RowCount = m_DataTable.Rows.Count;
                int l_PageCount = Math.Max(1, (l_RowCount + m_PageSize - 1) / m_PageSize);
                m_PageIndex = Math.Min(m_PageIndex, l_PageCount - 1);
                m_DataGrid.RowCount = Math.Min(m_PageSize, l_RowCount - m_PageIndex * m_PageSize);
                m_DataGrid.Invalidate();
                m_LblPage.Text = "Page " + (m_PageIndex + 1) + " of " + l_PageCount;
                m_BtnPrevious.Enabled = m_PageIndex > 0;
                m_BtnNext.Enabled = m_PageIndex < l_PageCount - 1;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "RefreshPage", ex);
            }
        }

        /// <summary>
        /// Refreshes the page on the grid's own thread when the table changes.
        /// </summary>
        private void DataTable_Changed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new MethodInvoker(RefreshPage));
            else
                RefreshPage();
        }

        /// <summary>
        /// Supplies a cell from the table row at that position of the current page.
        /// </summary>
        private void DataGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                int l_Index = m_PageIndex * m_PageSize + e.RowIndex;
                if (l_Index < m_DataTable.Rows.Count)
                {
                    object l_Value = m_DataTable.Rows[l_Index][e.ColumnIndex];
                    e.Value = l_Value == DBNull.Value ? null : l_Value;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "DataGrid_CellValueNeeded", ex);
            }
        }

        private void BtnPrevious_Click(object sender, EventArgs e)
        {
            m_PageIndex--;
            RefreshPage();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            m_PageIndex++;
            RefreshPage();
        }

        #endregion Private Methods
    }
}
