/*
 * A TableLayoutPanel subclass whose empty constructor adds no behaviour.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTableLayoutPanel: TableLayoutPanel
    {
        public SysTableLayoutPanel()
        {  
            
        }

    }
}
