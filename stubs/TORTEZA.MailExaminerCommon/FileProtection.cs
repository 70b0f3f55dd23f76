// Stand-in for the maker's FileProtection class (TORTEZA.MailExaminerCommon), which decrypts the
// protected XML files (Reader.xml, Writer.xml, NamingConvention.xml). By the owner's rule this
// build decodes nothing and ships none of those files.

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Reads the protected XML files.
    /// </summary>
    public class FileProtection
    {
        /// <summary>
        /// Returns an empty string, which the callers treat as "nothing read": no reader or writer
        /// entry is found and the naming-convention list stays empty.
        /// </summary>
        public string DecryptXMLFile(string p_FilePath)
        {
            return string.Empty;
        }
    }
}
