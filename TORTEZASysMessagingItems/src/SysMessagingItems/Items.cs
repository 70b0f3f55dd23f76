using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// The kind of item a message class names.
	/// </summary>
	public enum IPMClassType
	{
		Mail = 0
	}

	/// <summary>
	/// Base of the items held in a folder.
	/// </summary>
	public class GenericMessageItem
	{
	}

	/// <summary>
	/// A calendar item.
	/// </summary>
	public class AppointmentItem : GenericMessageItem
	{
		public AppointmentID	Appointment_ID;
		public string			Subject;
		public string			Location;
		public DateTime			Start;
		public DateTime			End;
		public string			Categories;
		/// <summary>
		/// The item's Attachment objects.
		/// </summary>
		public ArrayList		Attachments;
	}

	/// <summary>
	/// A contact.
	/// </summary>
	public class ContactItem : GenericMessageItem
	{
		public ContactID		Contact_ID;
		public string			FileAs;
		public string			FullName;
		public string			CompanyName;
		public string			BusinessTelephoneNumber;
		public string			BusinessFaxNumber;
		public string			HomeTelephoneNumber;
		public string			MobileTelephoneNumber;
		/// <summary>
		/// True when the contact's activities are recorded in the journal.
		/// </summary>
		public bool				Journal;
		public string			Categories;
		/// <summary>
		/// The item's Attachment objects.
		/// </summary>
		public ArrayList		Attachments;
	}

	/// <summary>
	/// A task.
	/// </summary>
	public class TaskItem : GenericMessageItem
	{
		public TaskID			Task_ID;
		public string			Subject;
		public string			Status;
		public DateTime			DueDate;
		public string			Categories;
		/// <summary>
		/// The item's Attachment objects.
		/// </summary>
		public ArrayList		Attachments;
	}

	/// <summary>
	/// A note.
	/// </summary>
	public class NoteItem : GenericMessageItem
	{
		public NoteID			Note_ID;
		public string			Subject;
		public DateTime			CreationTime;
		public string			Categories;
	}

	/// <summary>
	/// A journal entry.
	/// </summary>
	public class JournalItem : GenericMessageItem
	{
		public JournalID		Journal_ID;
		public string			Subject;
		public DateTime			Start;
		/// <summary>
		/// The entry's duration in minutes.
		/// </summary>
		public int				Duration;
		public string			Categories;
		/// <summary>
		/// The item's Attachment objects.
		/// </summary>
		public ArrayList		Attachments;
	}
}
