using System;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        /// <summary>
        /// Prepares a newly created view for the place its attributes give it: a user-control
        /// view fills the container it is hosted in.
        /// </summary>
        private static void AssignAttributesToView(IView p_View, ViewAttributes p_Attributes)
        {
            try
            {
                if (p_View is MVPUserControlView && p_Attributes is UserControlViewAttributes)
                    ((MVPUserControlView)p_View).Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "AssignAttributesToView", ex);
            }
        }
    }
}
