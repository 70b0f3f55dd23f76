/*
 * A PictureBox subclass whose empty constructor leaves every behavior to the base PictureBox
 * control.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysPictureBox
{
    public class SysPictureBox : PictureBox
    {
        #region Constructor

        public SysPictureBox()
        {
        }

        #endregion Constructor
    }

}
