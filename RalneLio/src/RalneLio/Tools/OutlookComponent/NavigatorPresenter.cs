using System;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Presenter of the navigation bar: shows the list and detail views of the chosen panel.
    /// </summary>
    internal class NavigatorPresenter
    {
        private const string CLASS_NAME = "NavigatorPresenter";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        /// <summary>
        /// Creates the views named in p_ViewNames once and, when p_DisplayView is true, places
        /// them in the main form.
        /// </summary>
        internal void OutlookStyleUIObj_NavigationPanelClicked(string[] p_ViewNames, bool p_DisplayView)
        {
            try
            {
                ViewManager.DisplayView(p_ViewNames, p_DisplayView);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "OutlookStyleUIObj_NavigationPanelClicked", ex);
            }
        }
    }
}
