using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
	/// <summary>
	/// Options for fetching one item from a reader.
	/// </summary>
	public class GetParams
	{
		/// <summary>
		/// Whether the item is read in full or for a preview.
		/// </summary>
		public Mode					EnumMode;

		/// <summary>
		/// Which attachments are fetched with the item.
		/// </summary>
		public AttachFilterOptions	AttachFilter;
	}

	/// <summary>
	/// Which attachments are fetched with an item.
	/// </summary>
	public class AttachFilterOptions
	{
		/// <summary>
		/// True to fetch the item without attachments.
		/// </summary>
		public bool		ExcludeAll;
	}

	/// <summary>
	/// Options for a reader's scan of its mail store.
	/// </summary>
	public class ScanParams
	{
		public ScanType			m_ScanType;
		/// <summary>
		/// The second value the caller gives (1).
		/// </summary>
		public int				m_iParam;
		public Mode				m_Mode;
		public CheckItemType	m_objCheckItemType;

		/// <summary>
		/// Constructor for ScanParams.
		/// </summary>
		public ScanParams(ScanType p_ScanType, int p_iParam, Mode p_Mode, CheckItemType p_objCheckItemType)
		{
			m_ScanType = p_ScanType;
			m_iParam = p_iParam;
			m_Mode = p_Mode;
			m_objCheckItemType = p_objCheckItemType;
		}
	}

	/// <summary>
	/// What a reader is created for: the mail store to read and the folder it may work in.
	/// </summary>
	public class CreateParam
	{
		public string		m_strSourcePath;
		public string		m_strDestinationPath;
	}

	/// <summary>
	/// Sent by a reader when it has counted a folder's items.
	/// </summary>
	public class ClsFolderCompletion
	{
		public FolderID		m_objFolderID;
		public uint			m_uiFolderItemsCnt;
	}
}
