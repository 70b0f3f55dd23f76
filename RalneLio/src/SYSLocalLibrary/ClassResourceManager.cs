using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// Reads localized strings from the embedded .resources named by a base name in an assembly.
    /// </summary>
    public class ClassResourceManager
    {
        #region Private Fields

        private ResourceManager m_objResourceManager;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Opens the resources p_BaseName (e.g. "RalneLio.Tools.OutlookComponent.OutlookComponent")
        /// of p_Assembly.
        /// </summary>
        public ClassResourceManager(string p_BaseName, Assembly p_Assembly)
        {
            m_objResourceManager = new ResourceManager(p_BaseName, p_Assembly);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Returns the string stored under p_Key for p_Culture, or null when there is none.
        /// </summary>
        public string GetString(string p_Key, CultureInfo p_Culture)
        {
            return m_objResourceManager.GetString(p_Key, p_Culture);
        }

        #endregion Public Methods
    }
}
