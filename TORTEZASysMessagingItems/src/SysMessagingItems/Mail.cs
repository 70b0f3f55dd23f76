using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// A mail message.
	/// </summary>
	public class Mail : GenericMessageItem
	{
		/// <summary>
		/// The ID of the mail.
		/// </summary>
		public MailID		m_objMailID;

		/// <summary>
		/// The same ID as m_objMailID, under its second name.
		/// </summary>
		public MailID m_objMail_ID
		{
			get { return m_objMailID; }
			set { m_objMailID = value; }
		}

		/// <summary>
		/// The kind of item.
		/// </summary>
		public IPMClassType	m_objIPMClassType;

		/// <summary>
		/// The path of the .eml copy of the mail.
		/// </summary>
		public string		m_strEMLFilePath;

		/// <summary>
		/// The size of the mail in bytes.
		/// </summary>
		public int			Size;

		/// <summary>
		/// Recipients, as display strings separated by ';'.
		/// </summary>
		public string		To;
		public string		CC;
		public string		BCC;
		public string		ReplyTo;

		public string		SenderName;
		public string		SenderEmailAddress;
		/// <summary>
		/// The sender's address type, e.g. SMTP or EX.
		/// </summary>
		public string		SenderEmailType;

		public string		Subject;
		public string		ConversationTopic;

		/// <summary>
		/// The plain-text body.
		/// </summary>
		public string		Body;
		public string		HTMLBody;
		public string		RTFBody;
		/// <summary>
		/// The number of the body's content type.
		/// </summary>
		public int			BodyFormat;

		public DateTime		SentOn;
		public DateTime		ReceivedDateTime;
		public DateTime		CreationTime;
		public DateTime		DeferredDeliveryTime;

		/// <summary>
		/// The mail's Attachment objects.
		/// </summary>
		public ArrayList	Attachments;
	}
}
