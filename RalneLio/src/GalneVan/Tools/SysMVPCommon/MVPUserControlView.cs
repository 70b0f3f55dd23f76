using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Base user control of a model-view-presenter view that is hosted inside a form's container.
    /// </summary>
    public class MVPUserControlView : UserControl, IView
    {
        #region Constructor

        public MVPUserControlView()
        {
        }

        #endregion Constructor
    }
}
