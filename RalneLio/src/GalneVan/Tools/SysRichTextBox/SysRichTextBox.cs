/*
 * A RichTextBox subclass whose empty constructor adds no behaviour.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysRichTextBox
{
    public class SysRichTextBox: RichTextBox
    {

        public SysRichTextBox()
        {
            
        }

    }
}
