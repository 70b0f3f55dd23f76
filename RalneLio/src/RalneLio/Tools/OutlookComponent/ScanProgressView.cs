/*
 * Progress dialog for a mailbox scan. The constructor keeps the file path for the stop event and
 * fills the path label. The caller then writes file details and progress through the write-only
 * label properties. ScanStopped tells whether Stop was pressed.
 */
using System;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shown modally while a mailbox file is scanned. It has no close box: the presenter closes
    /// it when the scan ends. Stop raises eStopScanBtnClicked with the file path and marks the
    /// scan as stopped; the dialog stays until the scan returns.
    /// </summary>
    internal class ScanProgressView : Form
    {
        #region Constants & Delegates
        private const string CLASS_NAME = "ScanProgressView";

        internal delegate void StopScanBtnClicked(string p_FilePath);
        internal event StopScanBtnClicked eStopScanBtnClicked;
        #endregion

        #region Data Members
        /// <summary>
        /// Static, so each new dialog's constructor replaces the logger shared by all instances;
        /// each one is built with the same CLASS_NAME.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        private string m_FilePath;
        private bool m_ScanStopped = false;
        #endregion

        #region Controls
        private GalneVan.Tools.SysButton.SysLabel sysLabel_FilePath;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_FileCreated;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Size;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_ProgressPercent;
        private GalneVan.Tools.SysButton.SysButton sysButton_Stop;
        #endregion

        #region Property
        internal string LabelFileCreated
        {
            set { sysLabel_FileCreated.Text = "Created on: " + value; }
        }

        internal string LabelSize
        {
            // The value is placed unchanged before " KB", so callers must pass a kilobyte figure:
            // "512" shows "Size: 512 KB".
            set { sysLabel_Size.Text = "Size: " + value + " KB"; }
        }

        internal string LabelProgressPercent
        {
            // No percent sign is added here, so the caller includes it, matching the initial
            // "Progress: 0%".
            set { sysLabel_ProgressPercent.Text = "Progress: " + value; }
        }

        internal bool ScanStopped
        {
            get { return m_ScanStopped; }
        }
        #endregion

        #region Constructor
        public ScanProgressView(string p_FilePath)
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            m_FilePath = p_FilePath;
            // Must run before the next line, which would otherwise touch a null label.
            InitializeComponent();
            sysLabel_FilePath.Text = "Scanning: " + p_FilePath;
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sysLabel_FilePath = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_FileCreated = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_Size = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_ProgressPercent = new GalneVan.Tools.SysButton.SysLabel();
            this.sysButton_Stop = new GalneVan.Tools.SysButton.SysButton();
            this.SuspendLayout();
            // 
            // sysLabel_FilePath
            // 
            this.sysLabel_FilePath.AutoEllipsis = true;
            this.sysLabel_FilePath.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_FilePath.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabel_FilePath.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_FilePath.Name = "sysLabel_FilePath";
            this.sysLabel_FilePath.Size = new System.Drawing.Size(376, 18);
            // 
            // sysLabel_FileCreated
            // 
            this.sysLabel_FileCreated.AutoSize = true;
            this.sysLabel_FileCreated.Location = new System.Drawing.Point(12, 38);
            this.sysLabel_FileCreated.Name = "sysLabel_FileCreated";
            // 
            // sysLabel_Size
            // 
            this.sysLabel_Size.AutoSize = true;
            this.sysLabel_Size.Location = new System.Drawing.Point(12, 58);
            this.sysLabel_Size.Name = "sysLabel_Size";
            // 
            // sysLabel_ProgressPercent
            // 
            this.sysLabel_ProgressPercent.AutoSize = true;
            this.sysLabel_ProgressPercent.Location = new System.Drawing.Point(12, 78);
            this.sysLabel_ProgressPercent.Name = "sysLabel_ProgressPercent";
            this.sysLabel_ProgressPercent.Text = "Progress: 0%";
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
            // ScanProgressView
            // 
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.ClientSize = new System.Drawing.Size(400, 111);
            this.ControlBox = false;
            this.Controls.Add(this.sysLabel_FilePath);
            this.Controls.Add(this.sysLabel_FileCreated);
            this.Controls.Add(this.sysLabel_Size);
            this.Controls.Add(this.sysLabel_ProgressPercent);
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
        /// Marks the scan as stopped and asks the presenter to stop it. The button is disabled so
        /// that the stop request is sent once.
        /// </summary>
        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before the event is raised so that a handler reading ScanStopped already
                // sees true.
                m_ScanStopped = true;
                sysButton_Stop.Enabled = false;
                if (eStopScanBtnClicked != null)
                    eStopScanBtnClicked(m_FilePath);
            }
            catch (Exception ex)
            {
                // A failing handler is logged here rather than rethrown, so the dialog stays open.
                LogObj.LogError(CLASS_NAME, "sysButton_Stop_Click", ex);
            }
        }

        #endregion
    }
}
