using System.Windows.Forms;

namespace GalneVan.Tools
{
    /// <summary>
    /// A SplitContainer that paints through an off-screen buffer, so moving the splitter does not
    /// flicker.
    /// </summary>
    public class NonFlickerSplitContainer : SplitContainer
    {
        #region Constructor

        public NonFlickerSplitContainer()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.DoubleBuffered = true;
        }

        #endregion Constructor
    }
}
