/*
 * A notice with one OK button that is both AcceptButton and CancelButton. When it is shown with
 * ShowDialog, Enter, Escape and a click all close it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent.View
{
    /// <summary>
    /// Shown on exit: tells the user that a Pro version exists. OK closes it.
    /// </summary>
    public class ViewerProView : Form
    {
        #region Constants
        private const string CLASS_NAME = "ViewerProView";
        #endregion

        #region Controls
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Message;
        private GalneVan.Tools.SysButton.SysButton sysButton_OK;
        #endregion

        #region Constructor
        public ViewerProView()
        {
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The label and title text come from Common.Strings.Product when the form is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabel_Message = new GalneVan.Tools.SysButton.SysLabel();
            this.sysButton_OK = new GalneVan.Tools.SysButton.SysButton();
            this.SuspendLayout();
            // 
            // sysLabel_Message
            // 
            this.sysLabel_Message.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_Message.Name = "sysLabel_Message";
            this.sysLabel_Message.Size = new System.Drawing.Size(336, 50);
            this.sysLabel_Message.Text = "Thank you for using " + Common.Strings.Product + ".\r\n"
                + "A Pro version with more features is available.";
            // 
            // sysButton_OK
            // 
            this.sysButton_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sysButton_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_OK.Location = new System.Drawing.Point(273, 70);
            this.sysButton_OK.Name = "sysButton_OK";
            this.sysButton_OK.Size = new System.Drawing.Size(75, 23);
            this.sysButton_OK.TabIndex = 0;
            this.sysButton_OK.Text = "OK";
            // 
            // ViewerProView
            // 
            this.AcceptButton = this.sysButton_OK;
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.CancelButton = this.sysButton_OK;
            this.ClientSize = new System.Drawing.Size(360, 105);
            this.Controls.Add(this.sysLabel_Message);
            this.Controls.Add(this.sysButton_OK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CLASS_NAME;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Common.Strings.Product + " Pro";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
