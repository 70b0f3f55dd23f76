using System.Windows.Forms;

namespace GalneVan.Tools.SysTreeView
{
    /// <summary>
    /// An empty subclass of TreeView; it adds no behaviour of its own.
    /// </summary>
    public class SysTreeView : TreeView
    {
        #region Constructor

        public SysTreeView()
        {
        }

        #endregion Constructor
    }
}
