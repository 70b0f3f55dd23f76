using System.Windows.Forms;

namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// A Panel whose painting can be double-buffered, with the edge and border settings the
    /// designers assign.
    /// </summary>
    public class SysPanel : Panel
    {
        #region Enum

        /// <summary>
        /// Border colour schemes; Default draws the panel's own border.
        /// </summary>
        public enum MyEnum
        {
            Default
        }

        #endregion Enum

        #region Private Fields

        private bool m_IsCurledEdge;
        private MyEnum m_PanelBorderColor = MyEnum.Default;

        #endregion Private Fields

        #region Constructor

        public SysPanel()
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Paints the panel through an off-screen buffer to avoid flicker.
        /// </summary>
        public bool DoubleBuffer
        {
            get { return this.DoubleBuffered; }
            set { this.DoubleBuffered = value; }
        }

        /// <summary>
        /// Whether the panel is drawn with a curled edge; false keeps the plain panel.
        /// </summary>
        public bool IsCurledEdge
        {
            get { return m_IsCurledEdge; }
            set { m_IsCurledEdge = value; }
        }

        /// <summary>
        /// Border colour scheme of the panel.
        /// </summary>
        public MyEnum PanelBorderColor
        {
            get { return m_PanelBorderColor; }
            set { m_PanelBorderColor = value; }
        }

        #endregion Properties
    }
}
