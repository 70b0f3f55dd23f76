using System.Data;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of a folder's contacts.
    /// Clicking a row raises eGetContactObject with the row's ID; checking the
    /// "Select All" box raises evt_TopCkBoxChecked.
    /// </summary>
    public class ContactsViewUserControl : ItemsViewUserControl
    {
        #region Delegates and Events

        public delegate void GetContactObject(object p_ContactObj);
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event GetContactObject eGetContactObject;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        #endregion Delegates and Events

        #region Constructor

        public ContactsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the rows added to the list's table since the last update.
        /// </summary>
        public void UpdateContactsViewUserCtrl()
        {
            UpdateView();
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void ClearContactsViewUserCtrl()
        {
            ClearView();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void ItemSelected(object p_Tag)
        {
            if (eGetContactObject != null)
                eGetContactObject(p_Tag);
        }

        protected override void TopCkBoxChecked(bool p_Checked)
        {
            if (evt_TopCkBoxChecked != null)
                evt_TopCkBoxChecked(p_Checked);
        }

        #endregion Protected Methods
    }
}
