using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVextrip
{
    /// <summary>
    /// An empty subclass of ToolStrip; it adds no behaviour of its own.
    /// </summary>
    public class PrinoVextrip : ToolStrip
    {
        #region Constructor

        public PrinoVextrip()
        {
        }
        #endregion Constructor
    }
}
