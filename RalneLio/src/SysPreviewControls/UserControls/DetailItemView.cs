using System;
using System.Collections;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Base of the detail views of calendar entries, contacts, tasks, notes and journal entries: a
    /// two-column list of the item's fields and, below it, the item's attachments. Double-clicking
    /// an attachment asks RequestAttachmentData for its bytes and saves them where the user picks.
    /// </summary>
    public class DetailItemView : MVPUserControlView
    {
        #region Private Fields

        private const string CLASS_NAME = "DetailItemView";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        private ListView m_lvwFields;
        private ListBox m_lstAttachments;
        private ArrayList m_ListedAttachments = new ArrayList();

        #endregion Private Fields

        #region Constructor

        public DetailItemView()
        {
            m_lvwFields = new ListView();
            m_lvwFields.Name = "m_lvwFields";
            m_lvwFields.Dock = DockStyle.Fill;
            m_lvwFields.View = System.Windows.Forms.View.Details;
            m_lvwFields.HeaderStyle = ColumnHeaderStyle.None;
            m_lvwFields.Columns.Add("Field", 120);
            m_lvwFields.Columns.Add("Value", 400);
            m_lstAttachments = new ListBox();
            m_lstAttachments.Name = "m_lstAttachments";
            m_lstAttachments.Dock = DockStyle.Bottom;
            m_lstAttachments.Visible = false;
            m_lstAttachments.DoubleClick += new EventHandler(m_lstAttachments_DoubleClick);
            this.Controls.Add(m_lvwFields);
            this.Controls.Add(m_lstAttachments);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Empties the view.
        /// </summary>
        public void ClearValues()
        {
            ShowValues(null);
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Shows the fields given as name, value, name, value, ... and lists p_Attachments (none for
        /// null).
        /// </summary>
        protected void ShowValues(ArrayList p_Attachments, params string[] p_NamesAndValues)
        {
            try
            {
                m_lvwFields.Items.Clear();
                for (int l_Index = 0; l_Index + 1 < p_NamesAndValues.Length; l_Index += 2)
                    m_lvwFields.Items.Add(new ListViewItem(new string[] { p_NamesAndValues[l_Index], p_NamesAndValues[l_Index + 1] }));
                m_ListedAttachments.Clear();
                m_lstAttachments.Items.Clear();
                if (p_Attachments != null)
                {
                    foreach (Attachment l_Attach in p_Attachments)
                    {
                        m_ListedAttachments.Add(l_Attach);
                        m_lstAttachments.Items.Add(SysPreviewTabControl.NameOf(l_Attach));
                    }
                }
                m_lstAttachments.Visible = m_ListedAttachments.Count > 0;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ShowValues", ex);
            }
        }

        /// <summary>
        /// The bytes of the attachment with ID p_AttachmentID, from the view's event; null when the
        /// view has none.
        /// </summary>
        protected virtual byte[] RequestAttachmentData(object p_AttachmentID)
        {
            return null;
        }

        #endregion Protected Methods

        #region Private Methods

        private void m_lstAttachments_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (m_lstAttachments.SelectedIndex < 0)
                    return;
                Attachment l_Attach = (Attachment)m_ListedAttachments[m_lstAttachments.SelectedIndex];
                byte[] l_Bytes = RequestAttachmentData(l_Attach.Attachment_ID);
                if (l_Bytes != null)
                    SysPreviewTabControl.SaveAttachment(SysPreviewTabControl.NameOf(l_Attach), l_Bytes);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_lstAttachments_DoubleClick", ex);
            }
        }

        #endregion Private Methods
    }
}
