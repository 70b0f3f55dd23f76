/*
 * Subclasses the Windows Forms Button without adding any behavior or state.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    public class SysButton : Button
    {
        public SysButton()
            : base()
        {

        }

    }

}
