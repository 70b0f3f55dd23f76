namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// The kind of items a folder holds. The upper-case and the Pascal-case names are two
	/// spellings of the same kinds and carry equal values.
	/// </summary>
	public enum FolderType
	{
		MAIL = 0,
		OSTMAIL = 1,
		CALENDER = 2,
		CONTACTS = 3,
		TASK = 4,
		NOTES = 5,
		JOURNAL = 6,
		Unknown = 7,

		Mail = MAIL,
		Calendar = CALENDER,
		Contact = CONTACTS,
		Task = TASK,
		Note = NOTES,
		Journal = JOURNAL
	}

	/// <summary>
	/// Identifies a folder inside a mailbox of a reader.
	/// </summary>
	public class FolderID
	{
		/// <summary>
		/// The reader / mailbox pairing the folder belongs to.
		/// </summary>
		public MailboxID	m_objMailboxId;

		/// <summary>
		/// The folder's own ID inside its mailbox.
		/// </summary>
		public string		m_strFolderID;

		/// <summary>
		/// The folder's kind, held as the int value of FolderType.
		/// </summary>
		public int			m_FolderType;

		#region PUBLIC METHODS

		/// <summary>
		/// Returns the folder's unique ID in the form of:
		/// ReaderID_MailboxID_FolderID_FolderType
		/// <para>Dropping the last "_" part gives ReaderID_MailboxID_FolderID, the key under which the
		/// folder's tree node is named and its children find it as their parent.</para>
		/// </summary>
		public string GetUniqueFolderID()
		{
			return m_objMailboxId.GetUniqueID() + "_" + m_strFolderID + "_" + m_FolderType;
		}

		#endregion
	}

	/// <summary>
	/// A folder found in a mailbox.
	/// </summary>
	public class Folder
	{
		/// <summary>
		/// The ID of the folder.
		/// </summary>
		public FolderID		m_objFolderID;

		/// <summary>
		/// The kind of items the folder holds.
		/// </summary>
		public FolderType	m_FolderType;

		/// <summary>
		/// The folder's display name.
		/// </summary>
		public string		m_strFolderName;

		/// <summary>
		/// The ID of the parent folder; the mailbox ID for a top-level folder.
		/// </summary>
		public string		m_parentFolderID;
	}

	/// <summary>
	/// A mailbox found in a mail store.
	/// </summary>
	public class Mailbox
	{
		/// <summary>
		/// The reader / mailbox pairing of the mailbox.
		/// </summary>
		public MailboxID	m_objMailboxID;

		/// <summary>
		/// The mailbox's display name.
		/// </summary>
		public string		m_strMailboxName;
	}
}
