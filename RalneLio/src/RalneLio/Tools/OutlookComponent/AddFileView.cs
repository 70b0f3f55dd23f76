/*
 * A modal dialog that collects a mailbox file path and a scan mode. The path comes from the text
 * box, either typed or filled in by Browse through an OpenFileDialog. OK trims the path and checks
 * it with File.Exists; only on success does it store the path and the mode taken from the Deep
 * Scan radio button, clear the cancel flag and close. Cancel, Escape (the form's CancelButton) and
 * the close box all leave the flag true. SelectedFilePath and SelectedScanMode carry chosen values
 * only after a successful OK; otherwise the path stays null and the mode keeps the enum's default.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Asks for the mailbox file to add (typed or picked with Browse) and the scan mode. The
    /// caller reads AddFileCanceled, SelectedFilePath and SelectedScanMode after ShowDialog.
    /// </summary>
    internal class AddFileView : Form
    {
        #region Constants
        /// <summary>
        /// Serves as the logger name, the form's Name, and the first argument of every LogError
        /// call in this class.
        /// </summary>
        private const string CLASS_NAME = "AddFileView";
        /// <summary>
        /// Shown whenever the trimmed path fails File.Exists, which includes an empty box.
        /// </summary>
        private const string FILE_NOT_FOUND = "Please select an existing mailbox file.";
        #endregion

        #region Data Members
        /// <summary>
        /// Static and shared by every instance; each constructor call replaces it with a new
        /// logger.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        // Stays true unless OK accepts a file, so any other way of closing counts as cancel.
        private bool m_AddFileCanceled = true;
        /// <summary>
        /// Null until OK accepts a file; it then holds the trimmed text, not the raw box contents.
        /// </summary>
        private string m_SelectedFilePath;
        /// <summary>
        /// Written only by OK, which sets it together with the path just before clearing the cancel
        /// flag.
        /// </summary>
        private TORTEZA.MailExaminerCommon.ScanType m_SelectedScanMode;
        #endregion

        #region Controls
        private GalneVan.Tools.SysButton.SysLabel sysLabel_File;
        private GalneVan.Tools.SysTableLayout.SysTextBox sysTextBox_FilePath;
        private GalneVan.Tools.SysButton.SysButton sysButton_Browse;
        private GalneVan.Tools.SysButton.SysGroupBox sysGroupBox_ScanMode;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_DeepScan;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_Progressive;
        private GalneVan.Tools.SysButton.SysButton sysButton_OK;
        private GalneVan.Tools.SysButton.SysButton sysButton_Cancel;
        #endregion

        #region Property
        internal bool AddFileCanceled
        {
            get { return m_AddFileCanceled; }
        }

        internal string SelectedFilePath
        {
            get { return m_SelectedFilePath; }
        }

        internal TORTEZA.MailExaminerCommon.ScanType SelectedScanMode
        {
            get { return m_SelectedScanMode; }
        }
        #endregion

        #region Constructor
        public AddFileView()
        {
            // The logger is created before InitializeComponent, so it is already set when any
            // handler can run.
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sysLabel_File = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_FilePath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysGroupBox_ScanMode = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysRadioBtn_DeepScan = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_Progressive = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysButton_OK = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysGroupBox_ScanMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysLabel_File
            // 
            this.sysLabel_File.AutoSize = true;
            this.sysLabel_File.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_File.Name = "sysLabel_File";
            this.sysLabel_File.Text = "Mailbox file (.pst, .ost, .msg):";
            // 
            // sysTextBox_FilePath
            // 
            this.sysTextBox_FilePath.Location = new System.Drawing.Point(12, 32);
            this.sysTextBox_FilePath.Name = "sysTextBox_FilePath";
            this.sysTextBox_FilePath.Size = new System.Drawing.Size(315, 22);
            this.sysTextBox_FilePath.TabIndex = 0;
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.Location = new System.Drawing.Point(333, 31);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Browse.TabIndex = 1;
            this.sysButton_Browse.Text = "Browse";
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // sysGroupBox_ScanMode
            // 
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioBtn_DeepScan);
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioBtn_Progressive);
            this.sysGroupBox_ScanMode.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_ScanMode.Location = new System.Drawing.Point(12, 64);
            this.sysGroupBox_ScanMode.Name = "sysGroupBox_ScanMode";
            this.sysGroupBox_ScanMode.Size = new System.Drawing.Size(396, 55);
            this.sysGroupBox_ScanMode.TabIndex = 2;
            this.sysGroupBox_ScanMode.TabStop = false;
            this.sysGroupBox_ScanMode.Text = "Scan Mode";
            // 
            // sysRadioBtn_DeepScan
            // 
            this.sysRadioBtn_DeepScan.AutoSize = true;
            this.sysRadioBtn_DeepScan.Checked = true;
            this.sysRadioBtn_DeepScan.Location = new System.Drawing.Point(12, 23);
            this.sysRadioBtn_DeepScan.Name = "sysRadioBtn_DeepScan";
            this.sysRadioBtn_DeepScan.TabStop = true;
            this.sysRadioBtn_DeepScan.Text = "Deep Scan";
            // 
            // sysRadioBtn_Progressive
            // 
            this.sysRadioBtn_Progressive.AutoSize = true;
            this.sysRadioBtn_Progressive.Location = new System.Drawing.Point(150, 23);
            this.sysRadioBtn_Progressive.Name = "sysRadioBtn_Progressive";
            this.sysRadioBtn_Progressive.Text = "Progressive Scan";
            // 
            // sysButton_OK
            // 
            this.sysButton_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_OK.Location = new System.Drawing.Point(252, 131);
            this.sysButton_OK.Name = "sysButton_OK";
            this.sysButton_OK.Size = new System.Drawing.Size(75, 23);
            this.sysButton_OK.TabIndex = 3;
            this.sysButton_OK.Text = "OK";
            this.sysButton_OK.Click += new System.EventHandler(this.sysButton_OK_Click);
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.Location = new System.Drawing.Point(333, 131);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Cancel.TabIndex = 4;
            this.sysButton_Cancel.Text = "Cancel";
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // AddFileView
            // 
            this.AcceptButton = this.sysButton_OK;
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.CancelButton = this.sysButton_Cancel;
            this.ClientSize = new System.Drawing.Size(420, 166);
            this.Controls.Add(this.sysLabel_File);
            this.Controls.Add(this.sysTextBox_FilePath);
            this.Controls.Add(this.sysButton_Browse);
            this.Controls.Add(this.sysGroupBox_ScanMode);
            this.Controls.Add(this.sysButton_OK);
            this.Controls.Add(this.sysButton_Cancel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CLASS_NAME;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add File";
            this.sysGroupBox_ScanMode.ResumeLayout(false);
            this.sysGroupBox_ScanMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets the user pick the mailbox file and puts its path in the box.
        /// </summary>
        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the file dialog whether the user picks a file or
                // cancels.
                using (OpenFileDialog l_Dialog = new OpenFileDialog())
                {
                    // The first filter entry is the default, so only .pst, .ost and .msg files are
                    // listed until the user switches to All files.
                    l_Dialog.Filter = "Mailbox files (*.pst;*.ost;*.msg)|*.pst;*.ost;*.msg|All files (*.*)|*.*";
                    // A cancelled dialog leaves whatever is already in the box unchanged.
                    if (l_Dialog.ShowDialog(this) == DialogResult.OK)
                        sysTextBox_FilePath.Text = l_Dialog.FileName;
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the dialog stays open and the box keeps its old text.
                LogObj.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        /// <summary>
        /// Accepts the file in the box if it exists, with the chosen scan mode, and closes.
        /// </summary>
        private void sysButton_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Surrounding blanks are removed, so a pasted path such as " C:\a.pst " is checked
                // and stored as "C:\a.pst".
                string l_FilePath = sysTextBox_FilePath.Text.Trim();
                // File.Exists returns false for an empty string, a folder path or an invalid path,
                // so each of these leads to the alert.
                if (!File.Exists(l_FilePath))
                {
                    PrinoVex.Gadgets.Util.ShowAlert(Common.Strings.Company, Common.Strings.Product, FILE_NOT_FOUND,
                        PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
                    // Returning here keeps the dialog open with the cancel flag still true.
                    return;
                }
                m_SelectedFilePath = l_FilePath;
                // Deep Scan starts checked, so a user who leaves the radio buttons untouched gets
                // DEEPSCAN.
                m_SelectedScanMode = sysRadioBtn_DeepScan.Checked ? TORTEZA.MailExaminerCommon.ScanType.DEEPSCAN
                    : TORTEZA.MailExaminerCommon.ScanType.Progressive;
                // The flag is cleared before Close, so a caller reading it after ShowDialog
                // returns sees the file as accepted.
                m_AddFileCanceled = false;
                this.Close();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "sysButton_OK_Click", ex);
            }
        }

        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_AddFileCanceled = true;
                // Close ends ShowDialog. Because this button is the form's CancelButton, pressing
                // Escape also runs this handler.
                this.Close();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "sysButton_Cancel_Click", ex);
            }
        }

        #endregion
    }
}
