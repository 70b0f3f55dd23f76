using System.Windows.Forms;

namespace GalneVan.Tools.SysRadioButton
{
    /// <summary>
    /// An empty subclass of RadioButton; it adds no behaviour of its own.
    /// </summary>
    public class SysRadioButton : RadioButton
    {
        #region Constructor

        public SysRadioButton()
        {
        }

        #endregion Constructor
    }
}
