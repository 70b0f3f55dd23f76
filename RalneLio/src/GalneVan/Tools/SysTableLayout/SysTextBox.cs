using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// An empty subclass of TextBox; it adds no behaviour of its own.
    /// </summary>
    public class SysTextBox : TextBox
    {
        #region Constructor

        public SysTextBox()
        {
        }

        #endregion Constructor
    }
}
