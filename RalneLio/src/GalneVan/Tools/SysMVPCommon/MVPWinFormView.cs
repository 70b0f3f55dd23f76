using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Base form of a model-view-presenter window. A derived form overrides LoadView to place the
    /// views it is given into its own containers.
    /// </summary>
    public class MVPWinFormView : Form
    {
        #region Constructor

        public MVPWinFormView()
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows p_View as described by p_Attributes. The base form hosts nothing.
        /// </summary>
        public virtual void LoadView(ViewAttributes p_Attributes, IView p_View)
        {
        }

        #endregion Public Methods
    }
}
