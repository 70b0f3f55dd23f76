using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader.Reader2
{
	/// <summary>Raised with each Mailbox found.</summary>
	public delegate void MailboxFound(object p_obj);
	/// <summary>Raised with each Folder found.</summary>
	public delegate void FolderFound(object p_obj);
	/// <summary>Raised with each Mail found.</summary>
	public delegate void MailFound(object p_obj);
	/// <summary>Raised with the scan's progress in percent.</summary>
	public delegate void UpdatePercentage(int p_Percent);
	/// <summary>Raised when a folder's items are counted.</summary>
	public delegate void FolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion);
	public delegate void CalendarFound(AppointmentItem p_Item);
	public delegate void ContactFound(ContactItem p_Item);
	public delegate void TaskFound(TaskItem p_Item);
	public delegate void NoteFound(NoteItem p_Item);
	public delegate void JournalFound(JournalItem p_Item);

	/// <summary>
	/// A reader plug-in: scans a mail store, reports what it finds through its events and
	/// hands out single items.
	/// </summary>
	public interface IReader2
	{
		event MailboxFound				eGetMailbox;
		event FolderItemsCompletion		eFolderItemsCompletion;
		event FolderFound				eGetFolder;
		event UpdatePercentage			eGetPercentage;
		event MailFound					eGetMail;
		event CalendarFound				eventCalendarFound;
		event ContactFound				eventContactFound;
		event TaskFound					eventTaskFound;
		event NoteFound					eventNoteFound;
		event JournalFound				eventJournalFound;

		/// <summary>
		/// The reader's own ID, carried as ReaderID in every ID it hands out.
		/// </summary>
		Guid m_ReaderGuid { get; }

		/// <summary>
		/// The path of the mail store being read.
		/// </summary>
		string m_strSrcFilePath { get; }

		Attachment GetAttachment(AttachmentID p_AttachmentID);
		Mail GetMail(GetParams p_Params, MailID p_ID);
		AppointmentItem GetCalendar(GetParams p_Params, AppointmentID p_ID);
		ContactItem GetContact(GetParams p_Params, ContactID p_ID);
		TaskItem GetTask(GetParams p_Params, TaskID p_ID);
		NoteItem GetNote(GetParams p_Params, NoteID p_ID);
		JournalItem GetJournal(GetParams p_Params, JournalID p_ID);

		/// <summary>
		/// Scans the mail store, raising the found events.
		/// </summary>
		void Scan(ScanParams p_ScanParams);

		/// <summary>
		/// Reads a folder's items, raising the found events; returns their number.
		/// </summary>
		uint GetFolderItems(FolderID p_FolderID);

		/// <summary>
		/// Stops a running scan.
		/// </summary>
		void StopProcess();
	}
}
