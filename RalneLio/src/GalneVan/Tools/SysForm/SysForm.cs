using System.Windows.Forms;

namespace GalneVan.Tools.SysForm
{
    /// <summary>
    /// Base form of the dialogs; holds the logger they share.
    /// </summary>
    public class SysForm : Form
    {
        /// <summary>
        /// Logger shared by every SysForm dialog; the dialog that opens first creates it.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;

        #region Constructor

        public SysForm()
        {
        }

        #endregion Constructor
    }
}
