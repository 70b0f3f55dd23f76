using System;
using System.IO;
using System.Linq;
using MimeKit;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
	/// <summary>
	/// Converts mail items to other formats.
	/// </summary>
	public class MailManipulator
	{
		#region PUBLIC METHODS

		/// <summary>
		/// Writes the mail as a MIME (.eml) file: sender, recipients, subject, date, plain and
		/// HTML bodies, inline parts (related to the HTML body), attachments and attached messages.
		/// </summary>
		/// <param name="p_Mail">The mail to write.</param>
		/// <param name="p_strEmlFilePath">The .eml file to write; an existing file is replaced.</param>
		/// <param name="p_strTempFolderPath">Working folder; not needed, the parts are built in memory.</param>
		public void convertEmailItemToEml(ref Mail p_Mail, string p_strEmlFilePath, string p_strTempFolderPath)
		{
			MimeMessage l_objMessage = GetMimeMessage(p_Mail);
			l_objMessage.WriteTo(p_strEmlFilePath);
		}

		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// Builds the MIME message of a mail.
		/// </summary>
		private MimeMessage GetMimeMessage(Mail p_Mail)
		{
			MimeMessage l_objMessage = new MimeMessage();
			MailboxAddress l_objSender;

			// The sender's address is taken when it is an internet address; an Exchange address or
			// none leaves the name alone.
			if (!string.IsNullOrEmpty(p_Mail.SenderEmailAddress) && p_Mail.SenderEmailAddress.Contains("@") &&
				MailboxAddress.TryParse(p_Mail.SenderEmailAddress, out l_objSender))
			{
				if (!string.IsNullOrEmpty(p_Mail.SenderName))
					l_objSender.Name = p_Mail.SenderName;
				l_objMessage.From.Add(l_objSender);
			}
			else
			{
				AddAddresses(l_objMessage.From, string.IsNullOrEmpty(p_Mail.SenderName) ? p_Mail.SenderEmailAddress : p_Mail.SenderName);
			}
			AddAddresses(l_objMessage.To, p_Mail.To);
			AddAddresses(l_objMessage.Cc, p_Mail.CC);
			AddAddresses(l_objMessage.Bcc, p_Mail.BCC);
			AddAddresses(l_objMessage.ReplyTo, p_Mail.ReplyTo);

			l_objMessage.Subject = p_Mail.Subject ?? string.Empty;
			// A mail never sent carries its received date; with neither, the date of writing stays.
			DateTime l_dtDate = p_Mail.SentOn != DateTime.MinValue ? p_Mail.SentOn : p_Mail.ReceivedDateTime;
			if (l_dtDate != DateTime.MinValue)
				l_objMessage.Date = new DateTimeOffset(l_dtDate);

			BodyBuilder l_objBuilder = new BodyBuilder();
			l_objBuilder.TextBody = p_Mail.Body;
			l_objBuilder.HtmlBody = p_Mail.HTMLBody;

			if (p_Mail.Attachments != null)
			{
				foreach (Attachment l_objAttachment in p_Mail.Attachments)
				{
					if (l_objAttachment.IsEmbeded && l_objAttachment.EmbeddedMessage != null)
					{
						MessagePart l_objMessagePart = new MessagePart();
						l_objMessagePart.Message = GetMimeMessage(l_objAttachment.EmbeddedMessage);
						l_objMessagePart.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
						l_objBuilder.Attachments.Add(l_objMessagePart);
						continue;
					}
					if (l_objAttachment.AsArray == null)
						continue;

					string l_strFileName = new[] { l_objAttachment.FileNameLong, l_objAttachment.FileName, l_objAttachment.DisplayName }
						.FirstOrDefault(l_strName => !string.IsNullOrEmpty(l_strName));
					// Hidden parts with a content ID are the pictures of the HTML body.
					bool l_bInline = l_objAttachment.Hidden && !string.IsNullOrEmpty(l_objAttachment.ContentID) &&
						!string.IsNullOrEmpty(p_Mail.HTMLBody);

					MimePart l_objPart = new MimePart(MimeTypes.GetMimeType(l_strFileName ?? string.Empty));
					l_objPart.Content = new MimeContent(new MemoryStream(l_objAttachment.AsArray));
					l_objPart.ContentTransferEncoding = ContentEncoding.Base64;
					l_objPart.ContentDisposition = new ContentDisposition(l_bInline ? ContentDisposition.Inline : ContentDisposition.Attachment);
					l_objPart.FileName = l_strFileName;
					if (!string.IsNullOrEmpty(l_objAttachment.ContentID))
						l_objPart.ContentId = l_objAttachment.ContentID;

					if (l_bInline)
						l_objBuilder.LinkedResources.Add(l_objPart);
					else
						l_objBuilder.Attachments.Add(l_objPart);
				}
			}

			l_objMessage.Body = l_objBuilder.ToMessageBody();
			return l_objMessage;
		}

		/// <summary>
		/// Adds the addresses of a display string ("Name &lt;a@b&gt;; c@d; Name") to the list. A part
		/// without an internet address keeps its name as an empty group ("Name: ;").
		/// </summary>
		private void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
		{
			if (string.IsNullOrEmpty(p_strAddresses))
				return;

			foreach (string l_strPart in p_strAddresses.Split(';'))
			{
				InternetAddressList l_objParsed;
				if (InternetAddressList.TryParse(l_strPart, out l_objParsed) &&
					l_objParsed.Mailboxes.All(l_objMailbox => l_objMailbox.Address.Contains("@")))
				{
					p_objList.AddRange(l_objParsed);
				}
				else if (l_strPart.Trim().Length > 0)
				{
					p_objList.Add(new GroupAddress(l_strPart.Trim()));
				}
			}
		}

		#endregion
	}
}
