namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Identifies an attachment of an item.
	/// </summary>
	public class AttachmentID
	{
		/// <summary>
		/// The kind of item the attachment belongs to.
		/// </summary>
		public IPMClassType		m_objItemType;

		/// <summary>
		/// The attachment's own ID: a GUID or the path the attachment is saved at.
		/// </summary>
		public string			m_strAttachmentID;

		/// <summary>
		/// The ID of the item the attachment belongs to.
		/// </summary>
		public GenericItemID	m_objItemID;

		/// <summary>
		/// Constructor for AttachmentID.
		/// </summary>
		/// <param name="p_strReaderID">The ID of the reader.</param>
		/// <param name="p_strMailboxID">The ID of the mailbox.</param>
		/// <param name="p_strFolderID">The ID of the folder.</param>
		/// <param name="p_strItemID">The ID of the item holding the attachment.</param>
		/// <param name="p_strAttachmentID">The ID of the attachment.</param>
		public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID, string p_strAttachmentID)
		{
			m_objItemType = IPMClassType.Mail;
			m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID);
			m_strAttachmentID = p_strAttachmentID;
		}
	}

	/// <summary>
	/// An attachment of an item, with its bytes.
	/// </summary>
	public class Attachment
	{
		/// <summary>
		/// The ID of the attachment.
		/// </summary>
		public AttachmentID	Attachment_ID;

		/// <summary>
		/// The attachment's file name.
		/// </summary>
		public string		FileName;

		/// <summary>
		/// The attachment's long file name.
		/// </summary>
		public string		FileNameLong;

		/// <summary>
		/// The name shown for the attachment.
		/// </summary>
		public string		DisplayName;

		/// <summary>
		/// The file name extension, with its dot.
		/// </summary>
		public string		Extension;

		/// <summary>
		/// The attachment's bytes.
		/// </summary>
		public byte[]		AsArray;

		/// <summary>
		/// The number of bytes.
		/// </summary>
		public int			FileSize;

		/// <summary>
		/// True for an inline part the body refers to, which is not listed.
		/// </summary>
		public bool			Hidden;

		/// <summary>
		/// The content ID the body refers to an inline part by.
		/// </summary>
		public string		ContentID;

		/// <summary>
		/// The path the attachment is saved at.
		/// </summary>
		public string		Attachment_Path;

		/// <summary>
		/// True when the attachment is an attached message.
		/// </summary>
		public bool			IsEmbeded;

		/// <summary>
		/// The attached message, when IsEmbeded is true.
		/// </summary>
		public Mail			EmbeddedMessage;
	}
}
