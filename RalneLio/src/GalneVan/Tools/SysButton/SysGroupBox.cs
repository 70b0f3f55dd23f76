using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// An empty subclass of GroupBox; it adds no behaviour of its own.
    /// </summary>
    public class SysGroupBox : GroupBox
    {
        #region Constructor

        public SysGroupBox()
        {
        }

        #endregion Constructor
    }
}
