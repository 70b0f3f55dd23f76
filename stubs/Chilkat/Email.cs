// Stand-in for the Chilkat library's Email class: a MIME message, parsed from text or an .eml file
// and changed in memory, through NuGet MimeKit 4.18.2. Like Chilkat, the load and save methods
// report failure by returning false instead of throwing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.IO;
using MimeKit.Utils;

namespace Chilkat
{
    /// <summary>
    /// One email. Its leaf parts are sorted into the text bodies (the first text/plain and the
    /// first text/html part that are neither attachments nor named files), the related items (the
    /// parts of a multipart/related other than its root), the attached messages (message/rfc822)
    /// and the attachments (every other part).
    /// </summary>
    public class Email
    {
        #region Properties
        private enum PartKind
        {
            Attachment,
            Related,
            Message
        }

        private MimeMessage m_objMessage = new MimeMessage();

        /// <summary>
        /// Size in bytes of the whole MIME message.
        /// </summary>
        public int Size
        {
            get
            {
                var l_objStream = new MeasuringStream();
                m_objMessage.WriteTo(l_objStream);
                return (int)l_objStream.Length;
            }
        }

        /// <summary>
        /// The Date header in UTC.
        /// </summary>
        public DateTime EmailDate { get { return m_objMessage.Date.UtcDateTime; } }

        /// <summary>
        /// The Date header in local time.
        /// </summary>
        public DateTime LocalDate { get { return m_objMessage.Date.LocalDateTime; } }

        /// <summary>
        /// The sender's name and address together, e.g. "John Smith &lt;john@example.com&gt;".
        /// </summary>
        public string From { get { return m_objMessage.From.Count > 0 ? Recipient(m_objMessage.From[0]) : String.Empty; } }

        public string FromName { get { return m_objMessage.From.Select(l_objBox => l_objBox.Name).FirstOrDefault(); } }

        /// <summary>
        /// The Reply-To address, or an empty string.
        /// </summary>
        public string ReplyTo { get { return m_objMessage.ReplyTo.Mailboxes.Select(l_objBox => l_objBox.Address).FirstOrDefault() ?? String.Empty; } }

        public string Subject { get { return m_objMessage.Subject; } }

        /// <summary>
        /// The charset of the body text.
        /// </summary>
        public string Charset { get { return (BodyPart("html") ?? BodyPart("plain"))?.ContentType.Charset ?? "utf-8"; } }

        /// <summary>
        /// The HTML body when there is one, else the plain-text body. Setting it replaces that same
        /// body (a plain-text body is added when the email has none).
        /// </summary>
        public string Body
        {
            get { return (BodyPart("html") ?? BodyPart("plain"))?.Text; }
            set { (BodyPart("html") ?? BodyPart("plain") ?? AddBody("plain")).Text = value; }
        }

        public int NumTo { get { return m_objMessage.To.Count; } }
        public int NumCC { get { return m_objMessage.Cc.Count; } }
        public int NumBcc { get { return m_objMessage.Bcc.Count; } }
        public int NumAttachments { get { return Parts(PartKind.Attachment).Count; } }
        public int NumRelatedItems { get { return Parts(PartKind.Related).Count; } }
        public int NumAttachedMessages { get { return Parts(PartKind.Message).Count; } }
        #endregion

        #region Methods
        /// <summary>
        /// Loads an .eml file; false when it cannot be read or parsed.
        /// </summary>
        public bool LoadEml(string p_Path)
        {
            try
            {
                m_objMessage = MimeMessage.Load(p_Path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses MIME text; false when the text is not a MIME message (no header block).
        /// </summary>
        public bool SetFromMimeText(string p_Mime)
        {
            try
            {
                m_objMessage = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(p_Mime)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Recipients, each as "Name <address>" (the address alone when there is no name, the name
        // alone for a recipient written as an empty group because it has no address).
        public string GetTo(int i) { return Recipient(m_objMessage.To[i]); }
        public string GetCC(int i) { return Recipient(m_objMessage.Cc[i]); }
        public string GetBcc(int i) { return Recipient(m_objMessage.Bcc[i]); }

        private static string Recipient(InternetAddress p_objAddress)
        {
            return p_objAddress is GroupAddress ? p_objAddress.Name : p_objAddress.ToString();
        }

        public bool HasHtmlBody() { return BodyPart("html") != null; }
        public bool HasPlainTextBody() { return BodyPart("plain") != null; }
        public string GetHtmlBody() { return BodyPart("html")?.Text; }
        public string GetPlainTextBody() { return BodyPart("plain")?.Text; }

        /// <summary>
        /// Replaces the HTML body, or adds one beside the existing body as an alternative.
        /// </summary>
        public bool SetHtmlBody(string p_Html)
        {
            (BodyPart("html") ?? AddBody("html")).Text = p_Html;
            return true;
        }

        /// <summary>
        /// Sets the HTML body from bytes in the given charset.
        /// </summary>
        public bool SetMbHtmlBody(string p_Charset, byte[] p_Data)
        {
            return SetHtmlBody(Encoding.GetEncoding(p_Charset).GetString(p_Data));
        }

        public string GetAttachmentFilename(int i) { return Part(PartKind.Attachment, i).FileName; }
        public byte[] GetAttachmentData(int i) { return Data(Part(PartKind.Attachment, i)); }
        public string GetAttachmentContentID(int i) { return Part(PartKind.Attachment, i).ContentId; }
        public bool SaveAttachedFile(int i, string p_Dir) { return Save(Part(PartKind.Attachment, i), p_Dir); }

        /// <summary>
        /// The value of one header of the attachment part, e.g. "inline; filename=a.png" for
        /// Content-Disposition; null when the part has no such header.
        /// </summary>
        public string GetAttachmentHeader(int i, string p_FieldName) { return Part(PartKind.Attachment, i).Headers[p_FieldName]; }

        public bool SetAttachmentFilename(int i, string p_Name)
        {
            Part(PartKind.Attachment, i).FileName = p_Name;
            return true;
        }

        /// <summary>
        /// Adds a file attachment (Content-Disposition: attachment) with the given bytes.
        /// </summary>
        public bool AddDataAttachment(string p_FileName, byte[] p_Data)
        {
            AddToBody(new Multipart("mixed"), NewPart(p_FileName, p_Data, ContentDisposition.Attachment));
            return true;
        }

        /// <summary>
        /// Adds a related item (for the HTML body to show inline) and returns its new Content-ID.
        /// </summary>
        public string AddRelatedData(string p_FileName, byte[] p_Data)
        {
            MimePart l_objPart = NewPart(p_FileName, p_Data, ContentDisposition.Inline);
            l_objPart.ContentId = MimeUtils.GenerateMessageId();
            AddToBody(new MultipartRelated(), l_objPart);
            return l_objPart.ContentId;
        }

        public string GetRelatedFilename(int i) { return Part(PartKind.Related, i).FileName; }
        public byte[] GetRelatedData(int i) { return Data(Part(PartKind.Related, i)); }
        public string GetRelatedContentID(int i) { return Part(PartKind.Related, i).ContentId; }
        public bool SaveRelatedItem(int i, string p_Dir) { return Save(Part(PartKind.Related, i), p_Dir); }

        public bool SetRelatedFilename(int i, string p_Name)
        {
            Part(PartKind.Related, i).FileName = p_Name;
            return true;
        }

        public Email GetAttachedMessage(int i)
        {
            return new Email { m_objMessage = ((MessagePart)Parts(PartKind.Message)[i]).Message };
        }

        /// <summary>
        /// The whole email as MIME bytes.
        /// </summary>
        public byte[] GetMimeBinary()
        {
            using (var l_objStream = new MemoryStream())
            {
                m_objMessage.WriteTo(l_objStream);
                return l_objStream.ToArray();
            }
        }

        /// <summary>
        /// The file name given to the attached message, or null.
        /// </summary>
        public string GetAttachedMessageFilename(int i)
        {
            MimeEntity l_objPart = Parts(PartKind.Message)[i];
            return l_objPart.ContentDisposition?.FileName ?? l_objPart.ContentType.Name;
        }

        /// <summary>
        /// The first text part of the subtype ("plain" or "html") that is a body, not a file.
        /// Attached messages are not searched.
        /// </summary>
        private TextPart BodyPart(string p_Subtype)
        {
            return m_objMessage.BodyParts.OfType<TextPart>().FirstOrDefault(l_objPart =>
                !l_objPart.IsAttachment && l_objPart.FileName == null && l_objPart.ContentType.IsMimeType("text", p_Subtype));
        }

        private TextPart AddBody(string p_Subtype)
        {
            var l_objPart = new TextPart(p_Subtype);
            AddToBody(new MultipartAlternative(), l_objPart);
            return l_objPart;
        }

        /// <summary>
        /// Adds a part to the message body when the body is a multipart of the container's type;
        /// otherwise the container takes the old body as its first part and becomes the body.
        /// </summary>
        private void AddToBody(Multipart p_objContainer, MimeEntity p_objPart)
        {
            var l_objBody = m_objMessage.Body as Multipart;
            if (l_objBody == null || l_objBody.ContentType.MimeType != p_objContainer.ContentType.MimeType)
            {
                if (m_objMessage.Body != null)
                {
                    p_objContainer.Add(m_objMessage.Body);
                }
                m_objMessage.Body = l_objBody = p_objContainer;
            }
            l_objBody.Add(p_objPart);
        }

        private static MimePart NewPart(string p_FileName, byte[] p_Data, string p_Disposition)
        {
            return new MimePart(MimeTypes.GetMimeType(p_FileName))
            {
                Content = new MimeContent(new MemoryStream(p_Data)),
                ContentDisposition = new ContentDisposition(p_Disposition),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = Path.GetFileName(p_FileName)
            };
        }

        private MimePart Part(PartKind p_Kind, int i)
        {
            return (MimePart)Parts(p_Kind)[i];
        }

        private List<MimeEntity> Parts(PartKind p_Kind)
        {
            var l_lstParts = new List<MimeEntity>();
            Collect(m_objMessage.Body, PartKind.Attachment, p_Kind, l_lstParts);
            return l_lstParts;
        }

        /// <summary>
        /// Walks the MIME tree and gathers the parts of one kind. p_Place is Related below a
        /// multipart/related (except its root), else Attachment.
        /// </summary>
        private void Collect(MimeEntity p_objEntity, PartKind p_Place, PartKind p_Kind, List<MimeEntity> p_lstParts)
        {
            var l_objMultipart = p_objEntity as Multipart;
            if (l_objMultipart != null)
            {
                var l_objRelated = l_objMultipart as MultipartRelated;
                foreach (MimeEntity l_objChild in l_objMultipart)
                {
                    Collect(l_objChild, l_objRelated != null && l_objChild != l_objRelated.Root ? PartKind.Related : p_Place, p_Kind, p_lstParts);
                }
                return;
            }
            PartKind l_Kind = p_objEntity is MessagePart ? PartKind.Message : p_Place;
            if (p_objEntity != null && l_Kind == p_Kind && p_objEntity != BodyPart("plain") && p_objEntity != BodyPart("html"))
            {
                p_lstParts.Add(p_objEntity);
            }
        }

        private static byte[] Data(MimePart p_objPart)
        {
            using (var l_objStream = new MemoryStream())
            {
                p_objPart.Content.DecodeTo(l_objStream);
                return l_objStream.ToArray();
            }
        }

        /// <summary>
        /// Writes the part's bytes into the folder (created when missing) under the part's name.
        /// </summary>
        private static bool Save(MimePart p_objPart, string p_Dir)
        {
            try
            {
                Directory.CreateDirectory(p_Dir);
                File.WriteAllBytes(Path.Combine(p_Dir, p_objPart.FileName), Data(p_objPart));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
