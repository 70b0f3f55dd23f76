using System.Windows.Forms;
#pragma warning disable CS8019 
using PrinoVex.Gadgets;
using GalneVan;
#pragma warning restore CS8019 

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Derives from the standard Windows Forms button and adds no behaviour, so it acts exactly
    /// like Button.
    /// </summary>
    public class SysButton : Button
    {
        public SysButton()
            : base()
        {

        }

    }

}
