namespace TORTEZA.MailExaminerCommon
{
	/// <summary>
	/// How a mail store is scanned.
	/// </summary>
	public enum ScanType
	{
		/// <summary>
		/// Every folder and item is read during the scan.
		/// </summary>
		DEEPSCAN,

		/// <summary>
		/// Folders are listed first; a folder's items are read when it is opened.
		/// </summary>
		Progressive
	}

	/// <summary>
	/// Whether an item is read in full or for a preview.
	/// </summary>
	public enum Mode
	{
		Actual,
		Preview
	}

	/// <summary>
	/// Which kinds of items a scan takes.
	/// </summary>
	public class CheckItemType
	{
		/// <summary>
		/// True to take every kind of item.
		/// </summary>
		public bool		bChkAll;
	}
}
