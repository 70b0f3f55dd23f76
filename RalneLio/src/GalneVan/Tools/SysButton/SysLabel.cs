/*
 * A Windows Forms Label subclass that adds no behavior of its own.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{    public class SysLabel : Label
    {
        /// <summary>
        /// Implicitly runs the base Label constructor.
        /// </summary>
        public SysLabel()
        { }
    }
}
