/*
 * Holds a fixed set of string constants, each beginning with a colon, for other code to refer to
 * through this class.
 */
namespace TORTEZA.SysMessagingItems
{
    public class ClientRequest
    {
        /// <summary>
        /// Being const, these values are copied into each calling assembly when it is compiled, so
        /// changing one also needs those callers rebuilt.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";
    }
}
