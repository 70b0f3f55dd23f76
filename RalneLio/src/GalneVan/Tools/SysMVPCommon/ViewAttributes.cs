namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Base of the attribute sets that describe where a view is shown.
    /// </summary>
    public class ViewAttributes
    {
    }

    /// <summary>
    /// Attributes of a user-control view: the name of the container that hosts it and the name
    /// of the parent form it belongs to.
    /// </summary>
    public class UserControlViewAttributes : ViewAttributes
    {
        #region Private Fields

        private string m_ViewContainer;
        private string m_ViewParent;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Stores the container name (e.g. "nonFlickerSplitContainer.Panel1") and the parent name
        /// (e.g. "OutlookStyleUI").
        /// </summary>
        public UserControlViewAttributes(string p_ViewContainer, string p_ViewParent)
        {
            m_ViewContainer = p_ViewContainer;
            m_ViewParent = p_ViewParent;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Name of the container control that hosts the view.
        /// </summary>
        public string ViewContainer
        {
            get { return m_ViewContainer; }
        }

        /// <summary>
        /// Name of the form the view belongs to.
        /// </summary>
        public string ViewParent
        {
            get { return m_ViewParent; }
        }

        #endregion Properties
    }
}
