/*
 * A modal progress window for an export. The presenter writes the current folder and the item
 * count through two write-only setters, and each setter adds a fixed prefix to the label text.
 * With ControlBox off, Stop is the only control the user can act on. Stop sets the internal flag,
 * which the presenter can read directly, and then raises the parameterless event to any
 * subscriber.
 */
using System;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shown modally while items are exported. It has no close box: the presenter closes it when
    /// the export ends. Stop sets m_ExportStopped and raises eExportStopBtnClicked.
    /// </summary>
    internal class ExportProgressView : Form
    {
        #region Constants & Delegates
        private const string CLASS_NAME = "ExportProgressView";

        internal delegate void ExportStopBtnClicked();
        /// <summary>
        /// Raised only from the Stop handler, at most once per window, because that handler
        /// disables the button.
        /// </summary>
        internal event ExportStopBtnClicked eExportStopBtnClicked;
        #endregion

        #region Data Members
        private static Logger.ExceptionLogger LogObj;
        /// <summary>
        /// True once the user pressed Stop; the presenter then shows no completion message.
        /// </summary>
        internal bool m_ExportStopped = false;
        #endregion

        #region Controls
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_FolderName;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_ItemCount;
        private GalneVan.Tools.SysButton.SysButton sysButton_Stop;
        #endregion

        #region Property
        internal string sysLabel_FolderNameText
        {
            // For example, "Inbox" becomes "Folder: Inbox". The label has a fixed width of 376
            // with AutoEllipsis, so a long folder name is cut short and ends in an ellipsis.
            set { sysLabel_FolderName.Text = "Folder: " + value; }
        }

        internal string sysLabel_ItemCountText
        {
            // The count arrives already as text; for example, "12" becomes "Items exported: 12".
            set { sysLabel_ItemCount.Text = "Items exported: " + value; }
        }
        #endregion

        #region Constructor
        public ExportProgressView()
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_FolderName = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_ItemCount = new GalneVan.Tools.SysButton.SysLabel();
            this.sysButton_Stop = new GalneVan.Tools.SysButton.SysButton();
            this.SuspendLayout();
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Title.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabel_Title.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Text = "Exporting, please wait...";
            // 
            // sysLabel_FolderName
            // 
            this.sysLabel_FolderName.AutoEllipsis = true;
            this.sysLabel_FolderName.Location = new System.Drawing.Point(12, 38);
            this.sysLabel_FolderName.Name = "sysLabel_FolderName";
            this.sysLabel_FolderName.Size = new System.Drawing.Size(376, 18);
            this.sysLabel_FolderName.Text = "Folder:";
            // 
            // sysLabel_ItemCount
            // 
            this.sysLabel_ItemCount.AutoSize = true;
            this.sysLabel_ItemCount.Location = new System.Drawing.Point(12, 60);
            this.sysLabel_ItemCount.Name = "sysLabel_ItemCount";
            this.sysLabel_ItemCount.Text = "Items exported: 0";
            // 
            // sysButton_Stop
            // 
            this.sysButton_Stop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Stop.Location = new System.Drawing.Point(313, 76);
            this.sysButton_Stop.Name = "sysButton_Stop";
            this.sysButton_Stop.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Stop.TabIndex = 0;
            this.sysButton_Stop.Text = "Stop";
            this.sysButton_Stop.Click += new System.EventHandler(this.sysButton_Stop_Click);
            // 
            // ExportProgressView
            // 
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.ClientSize = new System.Drawing.Size(400, 111);
            this.ControlBox = false;
            this.Controls.Add(this.sysLabel_Title);
            this.Controls.Add(this.sysLabel_FolderName);
            this.Controls.Add(this.sysLabel_ItemCount);
            this.Controls.Add(this.sysButton_Stop);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = CLASS_NAME;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the export as stopped and tells the presenter. The button is disabled so that
        /// the stop request is sent once.
        /// </summary>
        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExportStopped = true;
                // The button is disabled before the event is raised, so a second click cannot
                // arrive while a subscriber is still running.
                sysButton_Stop.Enabled = false;
                // With no subscriber the event is null; the stop flag is still set in that case.
                if (eExportStopBtnClicked != null)
                    eExportStopBtnClicked();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "sysButton_Stop_Click", ex);
            }
        }

        #endregion
    }
}
