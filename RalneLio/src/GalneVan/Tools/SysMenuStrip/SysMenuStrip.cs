using System.Windows.Forms;

namespace GalneVan.Tools.SysMenuStrip
{
    /// <summary>
    /// An empty subclass of MenuStrip; it adds no behaviour of its own.
    /// </summary>
    public class SysMenuStrip : MenuStrip
    {
        #region Constructor

        public SysMenuStrip()
        {
        }

        #endregion Constructor
    }
}
