using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// Base of the item previews: a tab control whose "Attachments" tab lists the item's attachments
    /// (inline parts left out). Choosing one asks OnRequestItem for it by its AttachmentID; the host
    /// answers with the Attachment holding its bytes, which is shown: an image as a picture, a text
    /// or HTML file as text, anything else as the no-preview image. "Save As..." writes the shown
    /// attachment's bytes to a file the user picks. OnShowProcessing and OnHideProcessing are raised
    /// around the request.
    /// </summary>
    public class SysPreviewTabControl : MVPUserControlView
    {
        #region Delegates and Events

        public delegate void HideProcessing(string p_itemType);
        public delegate void ShowProcessing(string p_itemType);
        public delegate object RequestItem(object p_itemID);
        public event HideProcessing OnHideProcessing;
        public event ShowProcessing OnShowProcessing;
        public event RequestItem OnRequestItem;

        #endregion Delegates and Events

        #region Public Static Fields

        /// <summary>
        /// Folder of the application's own files; set by the host.
        /// </summary>
        public static string AppDestinationPath;

        /// <summary>
        /// Folder for the preview's temporary files; set by the host.
        /// </summary>
        public static string PreviewFolderPath;

        /// <summary>
        /// Path of the Office document viewer library; set by the host. That viewer does not exist
        /// under Mono, so Office documents show the no-preview image.
        /// </summary>
        public static string DSOFramerDllPath;

        /// <summary>
        /// Image shown for an attachment without a preview, when the file exists.
        /// </summary>
        public static string Image_NoPreviewAvailableFilePath;

        /// <summary>
        /// Image shown in place of the tabs by a preview that loads while IsFirstImage is set.
        /// </summary>
        public static string Image_HomePageFilePath;

        /// <summary>
        /// One flag for every preview: while it is set, a preview that loads shows the home page
        /// image until an item is viewed.
        /// </summary>
        public static bool IsFirstImage;

        #endregion Public Static Fields

        #region Private Fields

        private const string CLASS_NAME = "SysPreviewTabControl";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);
        private const string ITEM_TYPE = "Attachment";
        private static readonly string[] IMAGE_EXTENSIONS = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".ico" };
        private static readonly string[] TEXT_EXTENSIONS = { ".txt", ".csv", ".log", ".xml", ".htm", ".html" };

        protected TabControl m_tabPreview;
        protected TabPage m_tabAttachments;
        private ListBox m_lstAttachments;
        private Button m_btnSaveAttachment;
        private PictureBox m_picAttachment;
        private TextBox m_txtAttachment;
        private ArrayList m_ListedAttachments = new ArrayList();
        private Attachment m_ShownAttachment;

        #endregion Private Fields

        #region Constructor

        public SysPreviewTabControl()
        {
            m_picAttachment = new PictureBox();
            m_picAttachment.Name = "m_picAttachment";
            m_picAttachment.Dock = DockStyle.Fill;
            m_picAttachment.SizeMode = PictureBoxSizeMode.Zoom;
            m_txtAttachment = NewReadOnlyTextBox("m_txtAttachment", true);
            m_txtAttachment.Visible = false;

            m_lstAttachments = new ListBox();
            m_lstAttachments.Name = "m_lstAttachments";
            m_lstAttachments.Dock = DockStyle.Fill;
            m_lstAttachments.SelectedIndexChanged += new EventHandler(m_lstAttachments_SelectedIndexChanged);
            m_btnSaveAttachment = new Button();
            m_btnSaveAttachment.Name = "m_btnSaveAttachment";
            m_btnSaveAttachment.Text = "Save As...";
            m_btnSaveAttachment.Dock = DockStyle.Bottom;
            m_btnSaveAttachment.Enabled = false;
            m_btnSaveAttachment.Click += new EventHandler(m_btnSaveAttachment_Click);
            Panel l_pnlList = new Panel();
            l_pnlList.Dock = DockStyle.Left;
            l_pnlList.Width = 200;
            l_pnlList.Controls.Add(m_lstAttachments);
            l_pnlList.Controls.Add(m_btnSaveAttachment);

            m_tabAttachments = new TabPage("Attachments");
            m_tabAttachments.Name = "m_tabAttachments";
            m_tabAttachments.Controls.Add(m_picAttachment);
            m_tabAttachments.Controls.Add(m_txtAttachment);
            m_tabAttachments.Controls.Add(l_pnlList);
            m_tabPreview = new TabControl();
            m_tabPreview.Name = "m_tabPreview";
            m_tabPreview.Dock = DockStyle.Fill;
            m_tabPreview.TabPages.Add(m_tabAttachments);
            this.Controls.Add(m_tabPreview);
        }

        #endregion Constructor

        #region Public Properties and Methods

        /// <summary>
        /// Whether a mail header shows its BCC row; the mail preview shows or hides the row.
        /// </summary>
        public virtual bool Visiblity_MailHeaderBCC { get; set; }

        /// <summary>
        /// Shows p_Item and lists its attachments; null clears the preview.
        /// </summary>
        public void SetObjectToView(object p_Item)
        {
            try
            {
                if (p_Item != null)
                {
                    this.BackgroundImage = null;
                    m_tabPreview.Visible = true;
                }
                ListAttachments(ShowItem(p_Item));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "SetObjectToView", ex);
            }
        }

        #endregion Public Properties and Methods

        #region Protected and Internal Methods

        /// <summary>
        /// Shows p_Item's fields, or clears them for null, and returns its attachments. The base
        /// preview has no fields.
        /// </summary>
        protected virtual ArrayList ShowItem(object p_Item)
        {
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                if (IsFirstImage && File.Exists(Image_HomePageFilePath))
                {
                    this.BackgroundImage = ImageFromBytes(File.ReadAllBytes(Image_HomePageFilePath));
                    this.BackgroundImageLayout = ImageLayout.Center;
                    m_tabPreview.Visible = false;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "OnLoad", ex);
            }
        }

        protected static TextBox NewReadOnlyTextBox(string p_Name, bool p_Multiline)
        {
            TextBox l_TextBox = new TextBox();
            l_TextBox.Name = p_Name;
            l_TextBox.ReadOnly = true;
            l_TextBox.Dock = DockStyle.Fill;
            l_TextBox.Multiline = p_Multiline;
            if (p_Multiline)
                l_TextBox.ScrollBars = ScrollBars.Vertical;
            return l_TextBox;
        }

        /// <summary>
        /// Returns p_Text with Windows line ends, for a text box; HTML (p_IsHtml) is reduced to its
        /// text first: scripts and styles dropped, line breaks kept, tags removed, entities decoded.
        /// </summary>
        protected static string TextOf(string p_Text, bool p_IsHtml)
        {
            string l_Text = p_Text ?? "";
            if (p_IsHtml)
            {
                l_Text = Regex.Replace(l_Text, @"<(script|style|head)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                l_Text = Regex.Replace(l_Text, @"\s+", " ");
                l_Text = Regex.Replace(l_Text, @"<(br|/p|/div|/tr|/h\d|/li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
                l_Text = WebUtility.HtmlDecode(Regex.Replace(l_Text, "<[^>]*>", ""));
                l_Text = Regex.Replace(l_Text, @"[ \t]*\n[ \t]*", "\n");
                l_Text = Regex.Replace(l_Text, @"\n{3,}", "\n\n").Trim();
            }
            return Regex.Replace(l_Text, @"\r?\n", "\r\n");
        }

        /// <summary>
        /// Asks where to save p_Bytes (proposing p_FileName) and writes them there.
        /// </summary>
        internal static void SaveAttachment(string p_FileName, byte[] p_Bytes)
        {
            using (SaveFileDialog l_Dialog = new SaveFileDialog())
            {
                l_Dialog.FileName = p_FileName;
                if (l_Dialog.ShowDialog() == DialogResult.OK)
                    File.WriteAllBytes(l_Dialog.FileName, p_Bytes);
            }
        }

        /// <summary>
        /// The attachment's long file name, else its file name, else its display name.
        /// </summary>
        internal static string NameOf(Attachment p_Attach)
        {
            if (!string.IsNullOrEmpty(p_Attach.FileNameLong))
                return p_Attach.FileNameLong;
            return string.IsNullOrEmpty(p_Attach.FileName) ? p_Attach.DisplayName : p_Attach.FileName;
        }

        #endregion Protected and Internal Methods

        #region Private Methods

        private void ListAttachments(ArrayList p_Attachments)
        {
            ShowAttachment(null);
            m_ListedAttachments.Clear();
            m_lstAttachments.Items.Clear();
            if (p_Attachments != null)
            {
                foreach (Attachment l_Attach in p_Attachments)
                {
                    if (!l_Attach.Hidden)
                    {
                        m_ListedAttachments.Add(l_Attach);
                        m_lstAttachments.Items.Add(NameOf(l_Attach));
                    }
                }
            }
            m_tabAttachments.Text = "Attachments (" + m_ListedAttachments.Count + ")";
        }

        /// <summary>
        /// Shows p_Attach's bytes by its extension; null clears the attachment preview.
        /// </summary>
        private void ShowAttachment(Attachment p_Attach)
        {
            m_ShownAttachment = p_Attach;
            bool l_HasBytes = p_Attach != null && p_Attach.AsArray != null;
            m_btnSaveAttachment.Enabled = l_HasBytes;
            Image l_OldImage = m_picAttachment.Image;
            m_picAttachment.Image = null;
            if (l_OldImage != null)
                l_OldImage.Dispose();
            m_txtAttachment.Text = "";
            bool l_IsText = false;
            if (l_HasBytes)
            {
                string l_Extension = (p_Attach.Extension ?? "").ToLowerInvariant();
                if (Array.IndexOf(IMAGE_EXTENSIONS, l_Extension) >= 0)
                    m_picAttachment.Image = ImageFromBytes(p_Attach.AsArray);
                else if (Array.IndexOf(TEXT_EXTENSIONS, l_Extension) >= 0)
                {
                    l_IsText = true;
                    using (StreamReader l_Reader = new StreamReader(new MemoryStream(p_Attach.AsArray), true))
                        m_txtAttachment.Text = TextOf(l_Reader.ReadToEnd(), l_Extension.StartsWith(".htm"));
                }
                else if (File.Exists(Image_NoPreviewAvailableFilePath))
                    m_picAttachment.Image = ImageFromBytes(File.ReadAllBytes(Image_NoPreviewAvailableFilePath));
            }
            m_txtAttachment.Visible = l_IsText;
            m_picAttachment.Visible = !l_IsText;
        }

        /// <summary>
        /// A bitmap copy of the image in p_Bytes, so no stream stays open behind it.
        /// </summary>
        private static Image ImageFromBytes(byte[] p_Bytes)
        {
            using (MemoryStream l_Stream = new MemoryStream(p_Bytes))
            using (Image l_Image = Image.FromStream(l_Stream))
                return new Bitmap(l_Image);
        }

        private void m_lstAttachments_SelectedIndexChanged(object sender, EventArgs e)
        {
            int l_Index = m_lstAttachments.SelectedIndex;
            if (l_Index < 0)
                return;
            try
            {
                if (OnShowProcessing != null)
                    OnShowProcessing(ITEM_TYPE);
                object l_Item = null;
                if (OnRequestItem != null)
                    l_Item = OnRequestItem(((Attachment)m_ListedAttachments[l_Index]).Attachment_ID);
                ShowAttachment(l_Item as Attachment);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_lstAttachments_SelectedIndexChanged", ex);
            }
            finally
            {
                if (OnHideProcessing != null)
                    OnHideProcessing(ITEM_TYPE);
            }
        }

        private void m_btnSaveAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                SaveAttachment(NameOf(m_ShownAttachment), m_ShownAttachment.AsArray);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_btnSaveAttachment_Click", ex);
            }
        }

        #endregion Private Methods
    }
}
