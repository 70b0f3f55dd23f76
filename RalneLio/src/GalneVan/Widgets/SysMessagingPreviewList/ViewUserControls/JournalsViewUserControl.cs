using System.Data;

namespace GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls
{
    /// <summary>
    /// The list of a folder's journal entries.
    /// Clicking a row raises eGetJournalObject with the row's ID; checking the
    /// "Select All" box raises evt_TopCkBoxChecked.
    /// </summary>
    public class JournalsViewUserControl : ItemsViewUserControl
    {
        #region Delegates and Events

        public delegate void GetJournalObject(object p_JournalObj);
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event GetJournalObject eGetJournalObject;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        #endregion Delegates and Events

        #region Constructor

        public JournalsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the rows added to the list's table since the last update.
        /// </summary>
        public void UpdateJournalsViewUserCtrl()
        {
            UpdateView();
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void ClearJournalsViewUserCtrl()
        {
            ClearView();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void ItemSelected(object p_Tag)
        {
            if (eGetJournalObject != null)
                eGetJournalObject(p_Tag);
        }

        protected override void TopCkBoxChecked(bool p_Checked)
        {
            if (evt_TopCkBoxChecked != null)
                evt_TopCkBoxChecked(p_Checked);
        }

        #endregion Protected Methods
    }
}
