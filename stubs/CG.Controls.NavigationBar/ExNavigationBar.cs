// Stand-in for the CG.Controls.NavigationBar control library (ExNavigationBar, ExNavigationPanel):
// an Outlook-style bar that shows one panel at a time above a stack of panel header buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CG.Controls.NavigationBar
{
    /// <summary>
    /// One page of the bar. Its Text and PanelImage make its header button.
    /// </summary>
    public class ExNavigationPanel : Panel
    {
        /// <summary>
        /// The large image on the panel's header button.
        /// </summary>
        public Image PanelImage { get; set; }

        /// <summary>
        /// The small image for the bar's footer strip.
        /// </summary>
        public Image FooterImage { get; set; }
    }

    /// <summary>
    /// Holds panels; clicking a panel's header button shows that panel and raises Click.
    /// </summary>
    public class ExNavigationBar : Panel
    {
        /// <summary>
        /// The panel on show; the first panel added until a header is clicked.
        /// </summary>
        public ExNavigationPanel SelectedPanel { get; private set; }

        /// <summary>
        /// Adds a panel and its header button at the bottom of the bar.
        /// </summary>
        public void AddPanel(ExNavigationPanel p_Panel)
        {
            var l_objHeader = new Button();
            l_objHeader.Dock = DockStyle.Bottom;
            l_objHeader.Height = 32;
            l_objHeader.Text = p_Panel.Text;
            l_objHeader.Image = p_Panel.PanelImage;
            l_objHeader.ImageAlign = ContentAlignment.MiddleLeft;
            l_objHeader.TextImageRelation = TextImageRelation.ImageBeforeText;
            p_Panel.TextChanged += (sender, e) => l_objHeader.Text = p_Panel.Text;
            l_objHeader.Click += (sender, e) =>
            {
                ShowPanel(p_Panel);
                OnClick(EventArgs.Empty);
            };
            p_Panel.Dock = DockStyle.Fill;
            p_Panel.Visible = false;
            Controls.Add(l_objHeader);
            Controls.Add(p_Panel);
            if (SelectedPanel == null)
            {
                ShowPanel(p_Panel);
            }
        }

        private void ShowPanel(ExNavigationPanel p_Panel)
        {
            if (SelectedPanel != null)
            {
                SelectedPanel.Visible = false;
            }
            SelectedPanel = p_Panel;
            p_Panel.Visible = true;
            p_Panel.BringToFront();
        }
    }
}
