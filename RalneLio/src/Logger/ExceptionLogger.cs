using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends error lines (class, method, message and time) to the application's log file
    /// %APPDATA%\BRASATRO\ErrorLog.txt. Logging never throws.
    /// </summary>
    public class ExceptionLogger
    {
        #region Private Fields

        private const string APP_DIR_NAME = "BRASATRO";
        private const string LOG_FILE_NAME = "ErrorLog.txt";
        private static readonly object m_objLock = new object();
        private string m_ClassName;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Creates a logger for the class named p_ClassName.
        /// </summary>
        public ExceptionLogger(string p_ClassName)
        {
            m_ClassName = p_ClassName;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Logs an exception caught in p_MethodName of p_ClassName.
        /// </summary>
        public void LogError(string p_ClassName, string p_MethodName, Exception p_Ex)
        {
            WriteLine(p_ClassName, p_MethodName, p_Ex == null ? string.Empty : p_Ex.ToString());
        }

        /// <summary>
        /// Logs a message from p_MethodName of p_ClassName.
        /// </summary>
        public void LogError(string p_ClassName, string p_MethodName, string p_Message)
        {
            WriteLine(p_ClassName, p_MethodName, p_Message);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Appends one line to the log file, creating the folder when it is missing.
        /// </summary>
        private void WriteLine(string p_ClassName, string p_MethodName, string p_Message)
        {
            try
            {
                string l_Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APP_DIR_NAME);
                string l_Line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}{4}", DateTime.Now, p_ClassName, p_MethodName, p_Message, Environment.NewLine);
                lock (m_objLock)
                {
                    Directory.CreateDirectory(l_Folder);
                    File.AppendAllText(Path.Combine(l_Folder, LOG_FILE_NAME), l_Line);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Private Methods
    }
}
