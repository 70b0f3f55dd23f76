using System.Windows.Forms;

namespace GalneVan.Tools.SysProgressBar
{
    /// <summary>
    /// An empty subclass of ProgressBar; it adds no behaviour of its own.
    /// </summary>
    public class SysProgressBar : ProgressBar
    {
        #region Constructor

        public SysProgressBar()
        {
        }

        #endregion Constructor
    }
}
