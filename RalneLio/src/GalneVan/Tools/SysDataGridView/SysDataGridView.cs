using System;
using System.Data;
using System.Windows.Forms;

namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// A DataGridView in virtual mode over a DataTable. The grid's columns are added by its owner,
    /// each named like a table column; cell values are read on demand from the table's default
    /// view, so sorting that view reorders the rows without copying them.
    /// </summary>
    public class SysDataGridView : DataGridView
    {
        #region Private Fields

        private const string CLASS_NAME = "SysDataGridView";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        private DataTable m_DataTable;
        private int m_PagingSize;
        private string m_SortColumnName = "";
        private bool m_IsSortAscending;
        // Mono draws its error picture for a null image cell, so an empty image cell gets this.
        private static readonly System.Drawing.Bitmap m_objNoImage = new System.Drawing.Bitmap(1, 1);

        #endregion Private Fields

        #region Constructor

        public SysDataGridView()
        {
            this.VirtualMode = true;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Rows per page as set by the designer (0: one page); the grid always lists every row.
        /// </summary>
        public int PagingSize
        {
            get { return m_PagingSize; }
            set { m_PagingSize = value; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Shows the rows of p_DataTable, in the order of its default view.
        /// </summary>
        public void SetVirtualDataSource(DataTable p_DataTable)
        {
            m_DataTable = p_DataTable;
            UpdateSysGridView();
        }

        /// <summary>
        /// Brings the row count in line with the table after rows were added or removed, and
        /// repaints the cells.
        /// </summary>
        public void UpdateSysGridView()
        {
            try
            {
                int l_Count = m_DataTable == null ? 0 : m_DataTable.DefaultView.Count;
                if (this.RowCount != l_Count)
                    this.RowCount = l_Count;
                this.Invalidate();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "UpdateSysGridView", ex);
            }
        }

        /// <summary>
        /// Sorts the rows by the table column named like the clicked header, ascending; a second
        /// call for the same column reverses the order. A header without a table column (such as
        /// the blank image header) sorts nothing.
        /// </summary>
        public void sortGridViewTable(string p_ColumnHeaderText)
        {
            try
            {
                if (m_DataTable == null || !m_DataTable.Columns.Contains(p_ColumnHeaderText))
                    return;
                m_IsSortAscending = !(m_SortColumnName == p_ColumnHeaderText && m_IsSortAscending);
                m_SortColumnName = p_ColumnHeaderText;
                m_DataTable.DefaultView.Sort = "[" + p_ColumnHeaderText.Replace("]", "\\]") + "] " + (m_IsSortAscending ? "ASC" : "DESC");
                UpdateSysGridView();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "sortGridViewTable", ex);
            }
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Supplies a cell's value from the row at the same position in the table's default view;
        /// a database null (e.g. no attachment icon) shows as an empty cell.
        /// </summary>
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            try
            {
                if (m_DataTable != null && e.RowIndex < m_DataTable.DefaultView.Count)
                {
                    object l_Value = m_DataTable.DefaultView[e.RowIndex][this.Columns[e.ColumnIndex].Name];
                    e.Value = l_Value == DBNull.Value ? null : l_Value;
                    if (e.Value == null && this.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                        e.Value = m_objNoImage;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "OnCellValueNeeded", ex);
            }
            base.OnCellValueNeeded(e);
        }

        #endregion Protected Methods
    }
}
