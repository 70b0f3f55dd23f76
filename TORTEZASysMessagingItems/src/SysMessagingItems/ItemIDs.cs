namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Base of the IDs of the items held in a folder.
	/// </summary>
	public class GenericItemID
	{
		/// <summary>
		/// The folder the item is held in.
		/// </summary>
		public FolderID		m_objFolderID;
	}

	/// <summary>
	/// Identifies a mail.
	/// </summary>
	public class MailID : GenericItemID
	{
		/// <summary>
		/// The mail's own ID inside its folder.
		/// </summary>
		public string		m_strMailID;

		/// <summary>
		/// Constructor for MailID.
		/// </summary>
		/// <param name="p_strReaderID">The ID of the reader.</param>
		/// <param name="p_strMailboxID">The ID of the mailbox.</param>
		/// <param name="p_strFolderID">The ID of the folder.</param>
		/// <param name="p_strMailID">The ID of the mail.</param>
		public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
		{
			m_objFolderID = new FolderID();
			m_objFolderID.m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
			m_objFolderID.m_strFolderID = p_strFolderID;
			m_strMailID = p_strMailID;
		}
	}

	/// <summary>
	/// Identifies a calendar item.
	/// </summary>
	public class AppointmentID : GenericItemID
	{
	}

	/// <summary>
	/// Identifies a contact.
	/// </summary>
	public class ContactID : GenericItemID
	{
	}

	/// <summary>
	/// Identifies a task.
	/// </summary>
	public class TaskID : GenericItemID
	{
	}

	/// <summary>
	/// Identifies a note.
	/// </summary>
	public class NoteID : GenericItemID
	{
	}

	/// <summary>
	/// Identifies a journal entry.
	/// </summary>
	public class JournalID : GenericItemID
	{
	}
}
