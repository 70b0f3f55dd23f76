/*
 * Turns a message file on disk into the application's Mail object and writes an .eml copy of it.
 * getSysMailObj first parses the file as an Outlook MAPI message with Aspose and maps it through
 * setSysMailProperty, which asks IsInlineAttachment which attachments to mark hidden. If that
 * parse throws, the bytes are reread as UTF-8 MIME text with Chilkat and mapped through
 * setSysMailPropertyByChilkatMail, which recurses into attached messages. Only a non-null result
 * gets its size set and is converted to an .eml file under UserInput.TempMailPath. Failures are
 * logged through the shared static logger and show up to callers as a null return.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using Chilkat;
using System.Linq;


namespace RalneLio.Tools.OutlookComponent.Classes
{
    class MSGReader
    {
        #region Properties
        private const string CLASS_NAME = "MSGReader";
        /// <summary>
        /// Static and reassigned by every constructor, so the most recently created MSGReader's
        /// logger serves all instances.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        #endregion

        #region Constructs

        public MSGReader()
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        }


        #endregion

        #region Methods

        /// <summary>
        /// Builds a fresh Mail from the parsed MAPI message and hands it back through the ref
        /// parameter. The assignment at the end runs even after a logged exception. The caller then
        /// gets whatever fields were filled before the failure, or null if the Mail constructor
        /// itself failed.
        /// </summary>
        private void setSysMailProperty(ref Mail p_sysMailObj, MapiMessage p_asposeMailObj)
        {
            Mail sysMailObj = null;
            try
            {
                sysMailObj = new Mail();

                // The first three ID parts are left empty; a new GUID string makes each loaded
                // mail distinct, even when the same file is opened twice.
                sysMailObj.m_objMailID = new MailID(String.Empty, String.Empty, String.Empty, Guid.NewGuid().ToString());
                sysMailObj.Subject = p_asposeMailObj.Subject;
                sysMailObj.ConversationTopic = p_asposeMailObj.ConversationTopic;
                // Both timestamps are converted to local time before storing.
                sysMailObj.SentOn = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                sysMailObj.ReceivedDateTime = p_asposeMailObj.DeliveryTime.ToLocalTime();
                sysMailObj.HTMLBody = p_asposeMailObj.BodyHtml;
                sysMailObj.RTFBody = p_asposeMailObj.BodyRtf;
                sysMailObj.Body = p_asposeMailObj.Body;
                // Stores the numeric value of the Aspose body type enum rather than the enum
                // itself.
                sysMailObj.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);
                sysMailObj.To = p_asposeMailObj.DisplayTo;
                sysMailObj.CC = p_asposeMailObj.DisplayCc;
                sysMailObj.BCC = p_asposeMailObj.DisplayBcc;
                sysMailObj.SenderEmailAddress = p_asposeMailObj.SenderEmailAddress;
                sysMailObj.SenderName = p_asposeMailObj.SenderName;
                sysMailObj.SenderEmailType = p_asposeMailObj.SenderAddressType;

                // Without an attachment collection, no list is created here.
                if (p_asposeMailObj.Attachments != null)
                {
                    sysMailObj.Attachments = new ArrayList();

                    MapiAttachmentCollection attachments = p_asposeMailObj.Attachments;
                    foreach (MapiAttachment attachment in attachments)
                    {
                        Attachment attach = new Attachment();

                        attach.FileName = attachment.FileName;
                        attach.DisplayName = attachment.DisplayName;
                        attach.AsArray = attachment.BinaryData;
                        attach.FileNameLong = attachment.LongFileName;

                        // Extension comes from the attachment's own Extension, else from FileName,
                        // else from LongFileName. For example, an empty Extension with FileName
                        // "report.pdf" gives ".pdf". If all three are empty, Extension is never
                        // set.
                        if (String.IsNullOrEmpty(attachment.Extension))
                        {
                            if (String.IsNullOrEmpty(attachment.FileName))
                            {
                                if (!String.IsNullOrEmpty(attachment.LongFileName))
                                {
                                    attach.Extension = Path.GetExtension(attachment.LongFileName);
                                }

                            }
                            else
                            {
                                attach.Extension = Path.GetExtension(attachment.FileName);
                            }

                        }
                        else
                        {
                            attach.Extension = attachment.Extension;
                        }


                        // Each attachment gets its own GUID and carries the parent's
                        // m_objMail_ID.m_strMailID.
                        attach.Attachment_ID = new AttachmentID(String.Empty, String.Empty, String.Empty, sysMailObj.m_objMail_ID.m_strMailID, Guid.NewGuid().ToString());

                        // Inline parts are hidden from the attachment list and keep their
                        // Content-ID so the body can still refer to them. An unrecognised body
                        // type throws inside IsInlineAttachment, which ends this loop and leaves
                        // the remaining attachments out.
                        if (IsInlineAttachment(attachment, p_asposeMailObj.BodyType))
                        {
                            attach.Hidden = true;
                            attach.ContentID = attachment.GetPropertyString(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W);
                        }

                        sysMailObj.Attachments.Add(attach);
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "getSysMailObj", ex);
            }
            p_sysMailObj = sysMailObj;
        }

        /// <summary>
        /// Returns a populated Mail or null. Either parser may produce the object, and the size and
        /// .eml conversion are then applied to it the same way.
        /// </summary>
        public Mail getSysMailObj(string p_strMsgFilePath)
        {
            Mail sysMailObj = null;
            MapiMessage asposeMailObj = null;

            // The license is loaded from Aspose.Email.lic in the application's startup folder
            // before any parsing. This runs outside the try blocks, so an exception from it
            // reaches the caller instead of being logged.
            Aspose.Email.License lic = new Aspose.Email.License();

            lic.SetLicense(Application.StartupPath + "\\Aspose.Email.lic");

            try
            {
                try
                {
                    // An exception from this parse, or from the mapping after it, is what sends
                    // control to the MIME fallback below.
                    asposeMailObj = MapiMessage.FromFile(p_strMsgFilePath);
                    if (asposeMailObj != null)
                    {
                        setSysMailProperty(ref sysMailObj, asposeMailObj);
                    }
                }
                catch (Exception aspEx)
                {
                    // Fallback path: the whole file is read as UTF-8 text and parsed as MIME. A
                    // failure here logs both errors and leaves sysMailObj null.
                    try
                    {
                        byte[] l_bMessageContent = File.ReadAllBytes(p_strMsgFilePath);
                        if (l_bMessageContent != null)
                        {
                            string msg = Encoding.UTF8.GetString(l_bMessageContent);
                            Chilkat.Email mail = new Chilkat.Email();

                            // When Chilkat rejects the text it raises no exception, so nothing is
                            // mapped or logged and sysMailObj stays null.
                            if (mail.SetFromMimeText(msg) == true)
                            {
                                setSysMailPropertyByChilkatMail(ref sysMailObj, mail);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "getSysMailObj", aspEx);
                        LogObj.LogError(CLASS_NAME, "getSysMailObj", ex);
                    }
                }

                // Size and EML conversion apply only when one of the two parsers produced a Mail.
                if (sysMailObj != null)
                {
                    FileInfo fileInfo = new FileInfo(p_strMsgFilePath);
                    // Size is the byte length of the source file, not of the converted message.
                    sysMailObj.Size = (int)fileInfo.Length;

                    // The temp folder is created on demand so the .eml write below has a target
                    // directory.
                    if (!Directory.Exists(UserInput.TempMailPath))
                    {
                        Directory.CreateDirectory(UserInput.TempMailPath);
                    }

                    // A GUID file name keeps repeated loads of the same message from overwriting
                    // each other's .eml file.
                    sysMailObj.m_strEMLFilePath = UserInput.TempMailPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                    MailManipulator l_objMailMani = new MailManipulator();
                    // sysMailObj is passed by ref, so this call may replace the object that is
                    // finally returned.
                    l_objMailMani.convertEmailItemToEml(ref sysMailObj, sysMailObj.m_strEMLFilePath, UserInput.TempMailPath);
                }

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "getSysMailObj", ex);
            }

            return sysMailObj;
        }

        /// <summary>
        /// Maps a parsed MIME message to a new Mail and returns it through the ref parameter, like
        /// setSysMailProperty. It calls itself for each attached message, so the nesting depth
        /// follows the message. Any exception is logged, and the partly filled Mail is still
        /// returned.
        /// </summary>
        private void setSysMailPropertyByChilkatMail(ref Mail p_sysMailObj, Chilkat.Email p_chilkatMailObj)
        {
            Mail sysMailObj = null;
            try
            {
                sysMailObj = new Mail();

                sysMailObj.m_objIPMClassType = IPMClassType.Mail;
                sysMailObj.m_objMailID = new TORTEZA.SysMessagingItems.MailID(String.Empty, String.Empty, String.Empty, Guid.NewGuid().ToString());
                // Each body is copied only when Chilkat reports it present, so a plain-text-only
                // message leaves HTMLBody unset.
                if (p_chilkatMailObj.HasHtmlBody())
                {
                    sysMailObj.HTMLBody = p_chilkatMailObj.GetHtmlBody();
                }
                if (p_chilkatMailObj.HasPlainTextBody())
                {
                    sysMailObj.Body = p_chilkatMailObj.GetPlainTextBody();
                }

                // A null subject becomes empty strings, and the conversation topic mirrors the
                // subject in both branches.
                if (p_chilkatMailObj.Subject != null)
                {
                    sysMailObj.Subject = p_chilkatMailObj.Subject;
                    sysMailObj.ConversationTopic = p_chilkatMailObj.Subject;
                }
                else
                {
                    sysMailObj.Subject = "";
                    sysMailObj.ConversationTopic = "";
                }

                sysMailObj.SenderEmailAddress = p_chilkatMailObj.From;
                sysMailObj.SenderName = p_chilkatMailObj.FromName;

                // Recipients are joined with "; " and the trailing separator is removed. For two
                // addresses a@x and b@y, "a@x; b@y; " trims to "a@x; b@y;" and then to "a@x; b@y".
                // CC and BCC are built the same way.
                if (p_chilkatMailObj.NumTo > 0)
                {
                    String to = "";
                    for (int i = 0; i < p_chilkatMailObj.NumTo; i++)
                    {
                        to = to + p_chilkatMailObj.GetTo(i) + "; ";
                    }
                    to = to.Trim(' ');
                    to = to.TrimEnd(';');
                    sysMailObj.To = to;
                }

                if (p_chilkatMailObj.NumCC > 0)
                {
                    String cc = "";
                    for (int i = 0; i < p_chilkatMailObj.NumCC; i++)
                    {
                        cc = cc + p_chilkatMailObj.GetCC(i) + "; ";
                    }
                    cc = cc.Trim(' ');
                    cc = cc.TrimEnd(';');
                    sysMailObj.CC = cc;
                }

                if (p_chilkatMailObj.NumBcc > 0)
                {
                    String bcc = "";
                    for (int i = 0; i < p_chilkatMailObj.NumBcc; i++)
                    {
                        bcc = bcc + p_chilkatMailObj.GetBcc(i) + "; ";
                    }
                    bcc = bcc.Trim(' ');
                    bcc = bcc.TrimEnd(';');
                    sysMailObj.BCC = bcc;
                }

                sysMailObj.ReplyTo = p_chilkatMailObj.ReplyTo;

                // A single date is used for the creation, sent and received times alike.
                sysMailObj.CreationTime = p_chilkatMailObj.LocalDate;
                sysMailObj.SentOn = p_chilkatMailObj.LocalDate;
                sysMailObj.ReceivedDateTime = p_chilkatMailObj.LocalDate;

                // Unlike the MAPI path, this list is always created, so a message with no parts
                // gets an empty list.
                sysMailObj.Attachments = new ArrayList();
                // Regular attachments stay visible. Extension and FileSize come from the file name
                // and data, so a name without a dot, such as "readme", gives an empty extension.
                if (p_chilkatMailObj.NumAttachments > 0)
                {
                    for (int i = 0; i < p_chilkatMailObj.NumAttachments; i++)
                    {
                        String filename = p_chilkatMailObj.GetAttachmentFilename(i);
                        byte[] content = p_chilkatMailObj.GetAttachmentData(i);

                        Attachment attach = new Attachment();

                        attach.FileName = filename;
                        attach.Extension = Path.GetExtension(filename);

                        attach.AsArray = content;
                        attach.FileSize = content.Length;
                        attach.DisplayName = filename;
                        attach.ContentID = p_chilkatMailObj.GetAttachmentContentID(i);
                        attach.Hidden = false;
                        attach.Attachment_ID = new AttachmentID(String.Empty, String.Empty, String.Empty, sysMailObj.m_objMail_ID.m_strMailID, Guid.NewGuid().ToString());
                        attach.Attachment_ID.m_objItemType = IPMClassType.Mail;

                        sysMailObj.Attachments.Add(attach);
                    }
                }

                // Related parts are added like attachments but hidden, keeping their Content-ID so
                // the HTML body can reference them.
                if (p_chilkatMailObj.NumRelatedItems > 0)
                {
                    for (int i = 0; i < p_chilkatMailObj.NumRelatedItems; i++)
                    {
                        String filename = p_chilkatMailObj.GetRelatedFilename(i);
                        byte[] content = p_chilkatMailObj.GetRelatedData(i);

                        Attachment attach = new Attachment();

                        attach.FileName = filename;
                        attach.Extension = Path.GetExtension(filename);

                        attach.AsArray = content;
                        attach.FileSize = content.Length;
                        attach.DisplayName = filename;
                        attach.ContentID = p_chilkatMailObj.GetRelatedContentID(i);
                        attach.Hidden = true;
                        attach.Attachment_ID = new AttachmentID(String.Empty, String.Empty, String.Empty, sysMailObj.m_objMail_ID.m_strMailID, Guid.NewGuid().ToString());
                        attach.Attachment_ID.m_objItemType = IPMClassType.Mail;

                        sysMailObj.Attachments.Add(attach);
                    }

                }

                // Each attached message becomes an attachment wrapping a recursively converted
                // Mail. It is flagged IsEmbeded and has no file name or data of its own.
                if (p_chilkatMailObj.NumAttachedMessages > 0)
                {
                    for (int i = 0; i < p_chilkatMailObj.NumAttachedMessages; i++)
                    {
                        Chilkat.Email attachMail = p_chilkatMailObj.GetAttachedMessage(i);

                        if (attachMail != null)
                        {
                            Mail embeddedMail = new Mail();
                            embeddedMail.m_objIPMClassType = IPMClassType.Mail;
                            embeddedMail.m_objMailID = new TORTEZA.SysMessagingItems.MailID(String.Empty, String.Empty, String.Empty, Guid.NewGuid().ToString());
                            setSysMailPropertyByChilkatMail(ref embeddedMail, attachMail);

                            Attachment attach = new Attachment();

                            attach.EmbeddedMessage = embeddedMail;
                            attach.IsEmbeded = true;
                            attach.Attachment_ID = new AttachmentID(String.Empty, String.Empty, String.Empty, sysMailObj.m_objMail_ID.m_strMailID, Guid.NewGuid().ToString());
                            attach.Attachment_ID.m_objItemType = IPMClassType.Mail;
                            sysMailObj.Attachments.Add(attach);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "setSysMailPropertyByChilkatMail", ex);
            }
            p_sysMailObj = sysMailObj;
        }

        /// <summary>
        /// Decides, based on the message body type, whether a MAPI attachment belongs to the
        /// message body rather than standing as a separate file. Text-only bodies never have inline
        /// parts, and RTF checks the attach-method property. HTML checks a numeric flags property
        /// and then string properties. Any other body type throws ArgumentOutOfRangeException.
        /// </summary>
        private bool IsInlineAttachment(MapiAttachment att, BodyContentType messageBodyType)
        {
            long? attachFlags;
            switch (messageBodyType)
            {
                case BodyContentType.TextOnly:
                    return false;

                case BodyContentType.Html:
                    // If this numeric property is present and has bit 1 or bit 4 set (a value of
                    // 5, for example), the attachment is inline only when a content-ID property or
                    // one of two further properties exists. With those bits set and none of them
                    // present, the result is false without reaching the check below.
                    if (att.Properties.Contains(924057603L))
                    {
                        attachFlags = att.GetPropertyLong(924057603L);

                        if (attachFlags.HasValue && ((attachFlags & 4) == 4 || (attachFlags & 1) == 1))
                        {
                            if (att.Properties.Contains(MapiPropertyTag.PR_ATTACH_CONTENT_ID) || att.Properties.Contains(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                            {
                                return true;
                            }

                            if (att.Properties.Contains(923992094L) || att.Properties.Contains(923992095L))
                            {
                                return true;
                            }

                            return false;
                        }
                    }

                    // Reached when the flags property is missing or has neither bit set, such as a
                    // value of 2. Either of two string properties equal to exactly "inline"
                    // (case-sensitive) then marks the attachment inline.
                    if ((att.Properties.Contains(924188703L) && att.GetPropertyString(924188703L) == "inline")
                        ||
                        (att.Properties.Contains(924188702L) && att.GetPropertyString(924188702L) == "inline"))
                    {
                        return true;
                    }
                    return false;

                case BodyContentType.Rtf:
                    // Inline only when the attach-method property is present and equals 6.
                    return att.Properties.Contains(MapiPropertyTag.PR_ATTACH_METHOD) && att.GetPropertyLong(MapiPropertyTag.PR_ATTACH_METHOD) == 6;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
