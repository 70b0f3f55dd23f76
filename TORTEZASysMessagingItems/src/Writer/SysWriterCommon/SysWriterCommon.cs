using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer.SysWriterCommon
{
	/// <summary>
	/// How a writer writes.
	/// </summary>
	public enum Mode
	{
		Actual
	}

	/// <summary>
	/// One item to write, and where.
	/// </summary>
	public class CreateParams
	{
		public GenericMessageItem	objGenericMsgItem;
		public string				TempStorageFolderPath;
		public string				DestinationFileNameWithoutExtension;
		public string				DestinationFolderPath;
	}

	/// <summary>
	/// What a writer is created for.
	/// </summary>
	public class CreateWriterParams
	{
		public Mode		objMode;
		/// <summary>
		/// The output path.
		/// </summary>
		public string	p_strPath;
		/// <summary>
		/// The largest output file size; the writer defines its unit.
		/// </summary>
		public int		SizeLimit;
	}
}
