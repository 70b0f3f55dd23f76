using System.Data;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of a folder's notes.
    /// Clicking a row raises eGetNoteObject with the row's ID; checking the
    /// "Select All" box raises evt_TopCkBoxChecked.
    /// </summary>
    public class NotesViewUserControl : ItemsViewUserControl
    {
        #region Delegates and Events

        public delegate void GetNoteObject(object p_NoteObj);
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event GetNoteObject eGetNoteObject;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        #endregion Delegates and Events

        #region Constructor

        public NotesViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the rows added to the list's table since the last update.
        /// </summary>
        public void UpdateNotesViewUserCtrl()
        {
            UpdateView();
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void ClearNotesViewUserCtrl()
        {
            ClearView();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void ItemSelected(object p_Tag)
        {
            if (eGetNoteObject != null)
                eGetNoteObject(p_Tag);
        }

        protected override void TopCkBoxChecked(bool p_Checked)
        {
            if (evt_TopCkBoxChecked != null)
                evt_TopCkBoxChecked(p_Checked);
        }

        #endregion Protected Methods
    }
}
