using System.Data;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of a folder's calendar entries.
    /// Clicking a row raises eGetCalendarObject with the row's ID; checking the
    /// "Select All" box raises evt_TopCkBoxChecked.
    /// </summary>
    public class CalendarsViewUserControl : ItemsViewUserControl
    {
        #region Delegates and Events

        public delegate void GetCalendarObject(object p_CalendarObj);
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event GetCalendarObject eGetCalendarObject;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        #endregion Delegates and Events

        #region Constructor

        public CalendarsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the rows added to the list's table since the last update.
        /// </summary>
        public void UpdateCalendarsViewUserCtrl()
        {
            UpdateView();
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void ClearCalendarViewUserCtrl()
        {
            ClearView();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void ItemSelected(object p_Tag)
        {
            if (eGetCalendarObject != null)
                eGetCalendarObject(p_Tag);
        }

        protected override void TopCkBoxChecked(bool p_Checked)
        {
            if (evt_TopCkBoxChecked != null)
                evt_TopCkBoxChecked(p_Checked);
        }

        #endregion Protected Methods
    }
}
