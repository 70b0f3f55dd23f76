using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
	/// <summary>
	/// A writer plug-in: writes items into its output format.
	/// </summary>
	public interface IWriter
	{
		/// <summary>
		/// Writes the item in p_CreateParams, which comes from p_Folder.
		/// </summary>
		void AddItem(Folder p_Folder, CreateParams p_CreateParams);
	}
}
