using System;


namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Used to contain a reader / mailbox pairing.
	/// <para>Accessible Properties: </para>
	/// <para>
	/// m_strReaderID:  The ID of the reader.
	/// </para>
	/// <para>
	/// m_strMailboxID:  The ID of the mailbox in which items are held.
	/// </para>
	/// </summary>
	[Serializable()]
	public class MailboxID
	{
		/// <summary>
		/// Holds the ReaderID of the reader.
		/// </summary>
		public string		m_strReaderID;
		
		/// <summary>
		/// Holds the MailboxID in which items were held for retrieval.
		/// </summary>
		public string		m_strMailboxID;

		// *********************   public methods   ******************************
		#region PUBLIC METHODS

		
		
		/// <summary>
		/// Miscellaneous constructor for MailboxID.  Used to initialize stuff.
		/// </summary>
		public MailboxID()
		{		
			//init properties
			m_strReaderID =			    null;
			m_strMailboxID =			null;
		}
		
		/// <summary>
		/// Miscellaneous constructor for MailboxID.
		/// </summary>
		/// <param name="p_objMailboxID">
		/// An object containing ReaderID/MailboxID information.
		/// </param>
		public MailboxID(MailboxID p_objMailboxID)
		{
			//init properties
            m_strReaderID =			    p_objMailboxID.m_strReaderID;
            // Copies the two string references, so the new object compares equal to the source; a
            // null argument throws NullReferenceException here.
            m_strMailboxID =			p_objMailboxID.m_strMailboxID;
		}
		
		
		/// <summary>
		/// Miscellaneous constructor for MailboxID.
		/// </summary>
		/// <param name="p_strReaderID">
		/// The ID of the reader.
		/// </param>
		/// <param name="p_strMailboxID">
		/// The ID of the mailbox.
		/// </param>
		public MailboxID(string p_strReaderID, string p_strMailboxID)
		{
			//init properties
            m_strReaderID =			    p_strReaderID;
            m_strMailboxID =			p_strMailboxID;
		}
		
		
		
		
		/// <summary>
		/// Compares both objects and returns true if the ReaderID and
		/// MailboxID match in both objects.
		/// </summary>
		/// <param name="obj">
		/// The other object to contrast against.
		/// </param>
		/// <returns>True if both objects' ReaderID and MailboxID match.</returns>
		public override bool Equals(object obj) 
		{
			// Exact type match, so a subclass instance never equals a MailboxID even with the same
			// IDs, and null never matches.
			if (  obj == null ||  obj.GetType() !=  typeof(MailboxID)) 
				return false;
			
			MailboxID uidItem = (MailboxID)obj;
			
			// string.Equals is ordinal and case-sensitive, and two null IDs count as equal, so two
			// default-constructed objects are equal.
			if (string.Equals(uidItem.m_strMailboxID, this.m_strMailboxID) &&
				string.Equals(uidItem.m_strReaderID, this.m_strReaderID))
				return true;
			else
				return false;
		}
		
		
		/// <summary>
		/// Returns an object's unique ID in the form of:
		/// ReaderID_MailboxID
		/// </summary>
		public string GetUniqueID()
		{
			// Null IDs concatenate as empty, so ("A", null) gives "A_". An underscore inside an ID
			// can collide: ("a_b","c") and ("a","b_c") both give "a_b_c", though Equals says they
			// differ.
			return m_strReaderID + "_" + m_strMailboxID;
		}
		
		
		#endregion
		// *********************   End Public methods   ******************************

	}
}
