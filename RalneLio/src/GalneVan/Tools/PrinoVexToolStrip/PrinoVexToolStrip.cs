/*
 * A ToolStrip subclass whose empty constructor leaves every behavior to the base ToolStrip
 * control.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVexToolStrip
{
    public class PrinoVexToolStrip : ToolStrip
    {
        #region Constructor

        public PrinoVexToolStrip()
        {
        }
        #endregion Constructor
    }
}
