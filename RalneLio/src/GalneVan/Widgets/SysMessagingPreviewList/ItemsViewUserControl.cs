using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// Base of the item lists (mails, calendar entries, contacts, tasks, notes, journal entries): a
    /// grid with one column per column of the list's DataTable; "Tag" and the columns marked
    /// "Hidden" are not shown. A table with a "Select All" column gets a "Select All" check box
    /// above the grid that checks or unchecks every row. Clicking a row hands the row's "Tag" (the
    /// item's ID) to ItemSelected; the derived lists raise their own events from it. The lists are
    /// filled from reader threads, so every change is carried out on the UI thread.
    /// </summary>
    public abstract class ItemsViewUserControl : MVPUserControlView
    {
        #region Private Fields

        private const string CLASS_NAME = "ItemsViewUserControl";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);
        private const string SELECT_ALL = "Select All";
        private const string TAG = "Tag";

        private GalneVan.Tools.SysDataGridView.SysDataGridView m_grdItems;
        private CheckBox m_chkTop;
        private DataTable m_DataTable;
        private bool m_IsChecked;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Builds the grid's columns from p_DataTable and shows its rows.
        /// </summary>
        protected ItemsViewUserControl(DataTable p_DataTable)
        {
            m_grdItems = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            m_grdItems.Name = "m_grdItems";
            m_grdItems.Dock = DockStyle.Fill;
            m_grdItems.AllowUserToAddRows = false;
            m_grdItems.AllowUserToDeleteRows = false;
            m_grdItems.RowHeadersVisible = false;
            m_grdItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_grdItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (DataColumn l_Column in p_DataTable.Columns)
            {
                DataGridViewColumn l_GridColumn;
                if (l_Column.DataType == typeof(bool))
                    l_GridColumn = new DataGridViewCheckBoxColumn();
                else if (typeof(Image).IsAssignableFrom(l_Column.DataType))
                {
                    l_GridColumn = new DataGridViewImageColumn();
                    l_GridColumn.DefaultCellStyle.NullValue = null;
                }
                else
                    l_GridColumn = new DataGridViewTextBoxColumn();
                l_GridColumn.Name = l_Column.ColumnName;
                l_GridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                l_GridColumn.ReadOnly = l_Column.ColumnName != SELECT_ALL;
                l_GridColumn.Visible = l_Column.ColumnName != TAG && !Convert.ToBoolean(l_Column.ExtendedProperties["Hidden"]);
                // The check-box and icon columns are narrow columns without header text.
                if (l_Column.ColumnName == SELECT_ALL || l_GridColumn is DataGridViewImageColumn)
                {
                    l_GridColumn.HeaderText = "";
                    l_GridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    l_GridColumn.Width = 20;
                }
                m_grdItems.Columns.Add(l_GridColumn);
            }
            m_grdItems.CellClick += new DataGridViewCellEventHandler(m_grdItems_CellClick);
            m_grdItems.CellValuePushed += new DataGridViewCellValueEventHandler(m_grdItems_CellValuePushed);
            m_grdItems.CurrentCellDirtyStateChanged += new EventHandler(m_grdItems_CurrentCellDirtyStateChanged);

            m_chkTop = new CheckBox();
            m_chkTop.Name = "m_chkTop";
            m_chkTop.Text = SELECT_ALL;
            m_chkTop.Dock = DockStyle.Top;
            m_chkTop.Visible = p_DataTable.Columns.Contains(SELECT_ALL);
            m_chkTop.Click += new EventHandler(m_chkTop_Click);

            this.Controls.Add(m_grdItems);
            this.Controls.Add(m_chkTop);
            AssignDataTable(p_DataTable);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the rows of p_DataTable, checked when the check state stored last is checked.
        /// </summary>
        public void AssignDataTable(DataTable p_DataTable)
        {
            RunOnUIThread("AssignDataTable", delegate
            {
                m_DataTable = p_DataTable;
                m_grdItems.SetVirtualDataSource(p_DataTable);
                ShowCheckState(m_IsChecked);
            });
        }

        /// <summary>
        /// Stores the check state of the list's folder; the next AssignDataTable or update shows it.
        /// </summary>
        public void StoreCkBoxValue(bool p_Checked)
        {
            m_IsChecked = p_Checked;
        }

        /// <summary>
        /// Checks or unchecks the "Select All" box and every row now.
        /// </summary>
        public void CheckCkBox(bool p_Checked)
        {
            m_IsChecked = p_Checked;
            RunOnUIThread("CheckCkBox", delegate
            {
                m_chkTop.Checked = p_Checked;
                CheckRows(p_Checked);
            });
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Shows the rows added to the table since the last update.
        /// </summary>
        protected void UpdateView()
        {
            RunOnUIThread("UpdateView", delegate
            {
                m_grdItems.UpdateSysGridView();
                ShowCheckState(m_IsChecked);
            });
        }

        /// <summary>
        /// Empties the list; AssignDataTable fills it again.
        /// </summary>
        protected void ClearView()
        {
            RunOnUIThread("ClearView", delegate
            {
                m_DataTable = null;
                m_grdItems.SetVirtualDataSource(null);
            });
        }

        /// <summary>
        /// Called with the "Tag" of the row the user clicked.
        /// </summary>
        protected abstract void ItemSelected(object p_Tag);

        /// <summary>
        /// Called after the user checked or unchecked the "Select All" box.
        /// </summary>
        protected abstract void TopCkBoxChecked(bool p_Checked);

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Shows a checked state on the box, and on every row when it is checked (rows arrive
        /// unchecked); an unchecked state leaves the rows as the user set them.
        /// </summary>
        private void ShowCheckState(bool p_Checked)
        {
            m_chkTop.Checked = p_Checked;
            if (p_Checked)
                CheckRows(true);
        }

        private void CheckRows(bool p_Checked)
        {
            if (m_DataTable == null || !m_DataTable.Columns.Contains(SELECT_ALL))
                return;
            foreach (DataRow l_Row in m_DataTable.Rows)
                l_Row[SELECT_ALL] = p_Checked;
            m_grdItems.Invalidate();
        }

        private void RunOnUIThread(string p_MethodName, MethodInvoker p_Work)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(p_Work);
                else
                    p_Work();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, p_MethodName, ex);
            }
        }

        private void m_grdItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (m_DataTable != null && e.RowIndex >= 0 && e.RowIndex < m_DataTable.DefaultView.Count)
                    ItemSelected(m_DataTable.DefaultView[e.RowIndex][TAG]);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_grdItems_CellClick", ex);
            }
        }

        /// <summary>
        /// The grid is in virtual mode: a row's check box edited by the user is written to its row.
        /// </summary>
        private void m_grdItems_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                m_DataTable.DefaultView[e.RowIndex][m_grdItems.Columns[e.ColumnIndex].Name] = e.Value;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_grdItems_CellValuePushed", ex);
            }
        }

        private void m_grdItems_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_grdItems.IsCurrentCellDirty)
                m_grdItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void m_chkTop_Click(object sender, EventArgs e)
        {
            try
            {
                m_IsChecked = m_chkTop.Checked;
                CheckRows(m_IsChecked);
                TopCkBoxChecked(m_IsChecked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_chkTop_Click", ex);
            }
        }

        #endregion Private Methods
    }
}
