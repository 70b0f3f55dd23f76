// Stand-in for the Aspose.Email library's MapiMessage and BodyContentType (namespace
// Aspose.Email.Outlook): an Outlook .msg file read through NuGet MsgReader 6.1.2
// (MsgReader.Outlook.Storage.Message).
using System;
using System.IO;
using System.Linq;
using MsgReader.Outlook;

namespace Aspose.Email.Outlook
{
    /// <summary>
    /// The format the message body was written in.
    /// </summary>
    public enum BodyContentType
    {
        TextOnly,
        Html,
        Rtf
    }

    /// <summary>
    /// An Outlook message read from a .msg file.
    /// </summary>
    public class MapiMessage
    {
        #region Properties
        private readonly Storage.Message m_objMessage;
        private MapiAttachmentCollection m_objAttachments;

        public string Subject { get { return m_objMessage.Subject; } }
        public string ConversationTopic { get { return m_objMessage.ConversationTopic; } }

        /// <summary>
        /// Sent time in UTC; DateTime.MinValue when the message has none.
        /// </summary>
        public DateTime ClientSubmitTime { get { return ToUtc(m_objMessage.SentOn); } }

        /// <summary>
        /// Received time in UTC; DateTime.MinValue when the message has none.
        /// </summary>
        public DateTime DeliveryTime { get { return ToUtc(m_objMessage.ReceivedOn); } }

        public string BodyHtml { get { return m_objMessage.BodyHtml; } }
        public string BodyRtf { get { return m_objMessage.BodyRtf; } }
        public string Body { get { return m_objMessage.BodyText; } }

        /// <summary>
        /// The native body format (PR_NATIVE_BODY_INFO: 1 plain, 2 RTF, 3 HTML); without that
        /// property, the richest body the message holds.
        /// </summary>
        public BodyContentType BodyType
        {
            get
            {
                switch (Convert.ToInt32(m_objMessage.GetMapiProperty("1016") ?? 0))
                {
                    case 1: return BodyContentType.TextOnly;
                    case 2: return BodyContentType.Rtf;
                    case 3: return BodyContentType.Html;
                }
                if (!String.IsNullOrEmpty(m_objMessage.BodyHtml)) return BodyContentType.Html;
                return String.IsNullOrEmpty(m_objMessage.BodyRtf) ? BodyContentType.TextOnly : BodyContentType.Rtf;
            }
        }

        public string DisplayTo { get { return DisplayRecipients(RecipientType.To); } }
        public string DisplayCc { get { return DisplayRecipients(RecipientType.Cc); } }
        public string DisplayBcc { get { return DisplayRecipients(RecipientType.Bcc); } }

        public string SenderEmailAddress { get { return m_objMessage.Sender?.Email; } }
        public string SenderName { get { return m_objMessage.Sender?.DisplayName; } }

        /// <summary>
        /// PR_SENDER_ADDRTYPE, e.g. "SMTP" or "EX".
        /// </summary>
        public string SenderAddressType { get { return m_objMessage.GetMapiProperty("0C1E") as string; } }

        /// <summary>
        /// The file attachments and attached messages; empty when there are none.
        /// </summary>
        public MapiAttachmentCollection Attachments
        {
            get
            {
                if (m_objAttachments == null)
                {
                    m_objAttachments = new MapiAttachmentCollection();
                    foreach (Storage l_objAttachment in m_objMessage.Attachments)
                    {
                        m_objAttachments.Add(new MapiAttachment(l_objAttachment));
                    }
                }
                return m_objAttachments;
            }
        }
        #endregion

        #region Constructs
        private MapiMessage(Storage.Message p_objMessage)
        {
            m_objMessage = p_objMessage;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads a .msg file. The file is read into memory, so no handle stays open. Throws when
        /// the file is not an Outlook message.
        /// </summary>
        public static MapiMessage FromFile(string p_FilePath)
        {
            return new MapiMessage(new Storage.Message(new MemoryStream(File.ReadAllBytes(p_FilePath)), FileAccess.Read, false));
        }

        /// <summary>
        /// The display names (else addresses) of one kind of recipient, joined with "; ".
        /// </summary>
        private string DisplayRecipients(RecipientType p_Type)
        {
            return String.Join("; ", m_objMessage.Recipients.Where(l_objRecipient => l_objRecipient.Type == p_Type)
                .Select(l_objRecipient => String.IsNullOrEmpty(l_objRecipient.DisplayName) ? l_objRecipient.Email : l_objRecipient.DisplayName));
        }

        private static DateTime ToUtc(DateTimeOffset? p_Time)
        {
            return p_Time.HasValue ? p_Time.Value.UtcDateTime : DateTime.MinValue;
        }
        #endregion
    }
}
