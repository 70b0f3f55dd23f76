using System;
using System.Collections;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// The mail preview: a "Mail" tab with the header (From, To, CC, BCC, Subject, Sent) above the
    /// body, and the attachments tab of SysPreviewTabControl. Mono has no web browser control, so
    /// the body is shown as text: the plain-text body, or the HTML body's text when there is no
    /// plain one.
    /// </summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        #region Public Static Fields

        /// <summary>
        /// Path of the XML file that maps attachment types to icons; set by the host. The attachment
        /// list shows names only.
        /// </summary>
        public static string AttachmentIconPathXML;

        #endregion Public Static Fields

        #region Private Fields

        private TableLayoutPanel m_tblHeader;
        private TabPage m_tabMail;
        private TextBox m_txtFrom;
        private TextBox m_txtTo;
        private TextBox m_txtCC;
        private TextBox m_txtBCC;
        private TextBox m_txtSubject;
        private TextBox m_txtSent;
        private TextBox m_txtBody;
        private Label m_lblBCC;

        #endregion Private Fields

        #region Constructors

        public SysMailPreviewTabControl()
        {
            Label l_Label;
            m_tblHeader = new TableLayoutPanel();
            m_tblHeader.Dock = DockStyle.Top;
            m_tblHeader.AutoSize = true;
            m_tblHeader.ColumnCount = 2;
            m_tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            m_txtFrom = AddHeaderRow("From:", "m_txtFrom", out l_Label);
            m_txtTo = AddHeaderRow("To:", "m_txtTo", out l_Label);
            m_txtCC = AddHeaderRow("CC:", "m_txtCC", out l_Label);
            m_txtBCC = AddHeaderRow("BCC:", "m_txtBCC", out m_lblBCC);
            m_txtSubject = AddHeaderRow("Subject:", "m_txtSubject", out l_Label);
            m_txtSent = AddHeaderRow("Sent:", "m_txtSent", out l_Label);
            m_txtBody = NewReadOnlyTextBox("m_txtBody", true);

            m_tabMail = new TabPage("Mail");
            m_tabMail.Name = "m_tabMail";
            m_tabMail.Controls.Add(m_txtBody);
            m_tabMail.Controls.Add(m_tblHeader);
            m_tabPreview.TabPages.Insert(0, m_tabMail);
            m_tabPreview.SelectedTab = m_tabMail;
            Visiblity_MailHeaderBCC = true;
        }

        /// <summary>
        /// Creates the preview and sets the shared application and preview folders.
        /// </summary>
        public SysMailPreviewTabControl(string p_AppDestinationPath, string p_PreviewFolderPath)
            : this()
        {
            AppDestinationPath = p_AppDestinationPath;
            PreviewFolderPath = p_PreviewFolderPath;
        }

        #endregion Constructors

        #region Public Properties and Methods

        /// <summary>
        /// Shows or hides the BCC row of the header.
        /// </summary>
        public override bool Visiblity_MailHeaderBCC
        {
            get { return base.Visiblity_MailHeaderBCC; }
            set
            {
                base.Visiblity_MailHeaderBCC = value;
                m_lblBCC.Visible = value;
                m_txtBCC.Visible = value;
            }
        }

        /// <summary>
        /// Shows the mail tab and the attachments tab (there is no comments tab) and selects the
        /// mail tab.
        /// </summary>
        public void ShowNormalMailandAttachTabsWithoutComments()
        {
            m_tabPreview.TabPages.Clear();
            m_tabPreview.TabPages.Add(m_tabMail);
            m_tabPreview.TabPages.Add(m_tabAttachments);
            m_tabPreview.SelectedTab = m_tabMail;
        }

        #endregion Public Properties and Methods

        #region Protected Methods

        /// <summary>
        /// Fills the header and the body from the Mail p_Item (empty for null) and returns its
        /// attachments.
        /// </summary>
        protected override ArrayList ShowItem(object p_Item)
        {
            Mail l_Mail = (Mail)p_Item ?? new Mail();
            string l_From = l_Mail.SenderName;
            // A mail read from MIME text already holds "Name <address>" as its sender address.
            if (string.IsNullOrEmpty(l_From) || (l_Mail.SenderEmailAddress ?? "").Contains("<"))
                l_From = l_Mail.SenderEmailAddress;
            else if (!string.IsNullOrEmpty(l_Mail.SenderEmailAddress) && l_Mail.SenderEmailAddress != l_From)
                l_From += " <" + l_Mail.SenderEmailAddress + ">";
            m_txtFrom.Text = l_From;
            m_txtTo.Text = l_Mail.To;
            m_txtCC.Text = l_Mail.CC;
            m_txtBCC.Text = l_Mail.BCC;
            m_txtSubject.Text = l_Mail.Subject;
            m_txtSent.Text = l_Mail.SentOn == DateTime.MinValue ? "" : l_Mail.SentOn.ToString();
            if (string.IsNullOrEmpty(l_Mail.Body))
                m_txtBody.Text = TextOf(l_Mail.HTMLBody, true);
            else
                m_txtBody.Text = TextOf(l_Mail.Body, false);
            return l_Mail.Attachments;
        }

        #endregion Protected Methods

        #region Private Methods

        private TextBox AddHeaderRow(string p_Caption, string p_Name, out Label p_Label)
        {
            p_Label = new Label();
            p_Label.Text = p_Caption;
            p_Label.AutoSize = true;
            TextBox l_TextBox = NewReadOnlyTextBox(p_Name, false);
            m_tblHeader.Controls.Add(p_Label, 0, m_tblHeader.RowCount);
            m_tblHeader.Controls.Add(l_TextBox, 1, m_tblHeader.RowCount);
            m_tblHeader.RowCount++;
            return l_TextBox;
        }

        #endregion Private Methods
    }
}
