/*
 * Holds the static settings for the mail, calendar, contact, note, task and journal views, and
 * builds the empty table layouts those views bind to. Static field initializers first resolve the
 * file and folder paths. Some sit beside the running assembly and others under the user's roaming
 * application data folder. The static constructor then creates the logger and calls Init to fill
 * the icon map. GetDataTable picks one of six private builders from a view name, and each builder
 * returns a fresh DataTable whose ordered columns each carry a boolean "Hidden" extended property.
 * Failures are logged through the shared logger rather than thrown, so callers must cope with a
 * null or partly built table.
 */
namespace RalneLio.Tools.OutlookComponent
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    /// <summary>
    /// Contains all the userinput info and method
    /// </summary>
    internal static class UserInput
    {
        #region Contants and variables

        /// <summary>
        /// Holds the class name where the method exists.
        /// </summary>
        private const string Class_Name = "UserInput";

        /// <summary>
        /// Instance of the Excepitonlogger class.
        /// </summary>
        static private Logger.ExceptionLogger LogObj;
        #region SW Tool Common

        /// <summary>
        /// Each path joins the folder holding the executing assembly with a fixed subpath, so an
        /// assembly at C:\App\Tool.dll gives C:\App\XML\Reader.xml. Path.GetDirectoryName drops the
        /// file name and its trailing separator, which is why every suffix here starts with a
        /// backslash.
        /// </summary>
        internal static string ReaderXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Reader.xml";
        /// <summary>
        /// Resolved the same way as the reader path, so the location follows the assembly's folder,
        /// not the process's current working directory.
        /// </summary>
        internal static string WriterXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Writer.xml";
        /// <summary>
        /// Like the paths above, this field and the next are computed once, when the type
        /// initializes. Moving or reloading the assembly afterwards does not change them.
        /// </summary>
        internal static string NamingConvXMLFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\NamingConvention.xml";
        internal static string AttachmentIconXMLFIlePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\AttachmentCategoryIconMapping.xml";

        /// <summary>
        /// Static Class to hold all the RedaerWriterXMlAttributes
        /// </summary>
        internal static class RdrWriXMlAttributes
        {
            /// <summary>
            /// Name attribute
            /// </summary>
            internal static string Name = "Name";
            /// <summary>
            /// Extensions attribute
            /// </summary>
            internal static string Extensions = "Extensions";
            /// <summary>
            /// Dll attribute
            /// </summary>
            internal static string Dll = "Dll";
            /// <summary>
            /// ClassName attribute
            /// </summary>
            internal static string ClassName = "ClassName";
            /// <summary>
            /// Version attribute
            /// </summary>
            internal static string Version = "Version";
        }

        /// <summary>
        /// Folder name that TempFolderPath and TempMailPath place under the roaming application
        /// data folder. Static initializers run in textual order, so it must stay declared above
        /// both. Otherwise they would read null, which C# string concatenation turns into an empty
        /// path segment.
        /// </summary>
        internal static string AppDirname = "BRASATRO";
        /// <summary>
        /// These tag names and the RdrWriXMlAttributes names are plain strings kept for other code.
        /// This class itself never opens Reader.xml or Writer.xml.
        /// </summary>
        internal static string ReaderXMLTagName = "Reader";
        internal static string WriterXMLTagName = "Writer";

        /// <summary>
        /// Name of the Reader, Windows 7 onwards its "Exchange Offline Storage" reader
        /// </summary>
        internal static string ReaderName = "Exchange Offline Storage";

        /// <summary>
        /// Holds the path where dynamically loaded dlls are stored
        /// </summary>
        internal static string DynamicDllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Mapping of the File extension to Images of that out extension
        /// </summary>
        internal static Dictionary<string, string> m_IconMap;

        /// <summary>
        /// Temporary folder to copy the attachemnts to preview, for SW Tool
        /// </summary>
        internal static string TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + AppDirname + @"\Temp";

        /// <summary>
        /// Folder where the .MAIL files will b kept. These files are generated form .msg files and are previewed.
        /// </summary>
        internal static string TempMailPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + AppDirname + @"\Temp\TempMails";
        /// <summary>
        /// Both image paths resolve to an Images folder beside the assembly. This class only builds
        /// the strings and never checks that the files exist.
        /// </summary>
        internal static string NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\NoPreviewAvailable.gif";
        internal static string HomeImage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\Step_Image_MsgViewer.png";

        /// <summary>
        /// Built from DynamicDllPath, which is declared earlier and so is already set when this
        /// initializer runs. Declared above it, this field would read null and leave just the
        /// backslash and file name.
        /// </summary>
        internal static string DSOFramerDllPath = DynamicDllPath + @"\dsoframer.ocx";

        #endregion

        #endregion

        #region Constructor

        static UserInput()
        {
            // The logger is created before Init runs because Init's catch block writes to it. With
            // the two calls swapped, a failure inside Init would become a NullReferenceException
            // escaping the static constructor. The runtime would wrap it in a
            // TypeInitializationException, leaving the whole class unusable.
            LogObj = new Logger.ExceptionLogger(Class_Name);
            // Runs once, on first use of any UserInput member, after every static field
            // initializer above has assigned its value.
            Init();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// This method will create a Data Table
        /// </summary>
        /// <param name="ViewName">String variable holds that msg formate</param>
        /// <returns>If returns null the view is nothing to do with that.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Data.DataTable GetDataTable(string ViewName)
        {
            // Each call builds a new table, so two views asking for the same layout get separate
            // DataTable instances, and changing one does not affect the other.
            try
            {
                // Matching is exact and case-sensitive, so a name with different casing or
                // surrounding whitespace falls through every case to the null return.
                switch (ViewName)
                {
                    // Mails are the only layout without a leading "Select All" checkbox column, so
                    // its Image column is ordinal 0 rather than 1.
                    case "MailsViewUserControl":
                        return MailsDataTable();

                    // Calendars, tasks and journals each yield nine columns, contacts twelve,
                    // mails seven and notes five.
                    case "CalendarsViewUserControl":
                        return CalendarsDataTable();

                    case "ContactsViewUserControl":
                        return ContactsDataTable();

                    case "NotesViewUserControl":
                        return NotesDataTable();

                    case "TasksViewUserControl":
                        return TasksDataTable();

                    case "JournalsViewUserControl":
                        return JournalDataTable();
                }
            }
            catch (Exception ex)
            {
                // Each builder already catches and logs its own errors, so this handler is reached
                // only by failures outside those builders.
                LogObj.LogError(Class_Name, "GetColDataTables", ex);
            }
            // Reached for an unknown view name, for a null name (a C# switch on a string matches
            // no case for null), or after a logged error. Callers must check for null before
            // binding.
            return null;
        }

        /// <summary>
        /// This method will create a icon map of which icon coresponds to what.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Init()
        {
            try
            {
                // The map is created here rather than at its declaration, so it stays null until
                // Init runs. Since Init is called from the static constructor, outside code finds
                // it already assigned.
                m_IconMap = new Dictionary<string, string>();
                // Dictionary.Add throws on a duplicate or null key. If the key from the other
                // class were null, the exception would be logged below and the map would stay
                // empty but non-null.
                m_IconMap.Add(Common.Strings.IconKeys.FileIcon_24, "Outlook_24.jpg");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so type initialization still completes and
                // the path fields remain usable.
                LogObj.LogError(Class_Name, "Init", ex);
            }
        }

        #region Datatables

        /// <summary>
        /// This method is used to create the MailsDataTable
        /// Data table for emails, header lables are same as in MSG VIewer DAT file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable MailsDataTable()
        {
            // Declared outside the try so the catch path can still return it. It is null if the
            // DataTable constructor failed; otherwise it holds whatever columns were added before
            // the failure.
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Typed as Bitmap, a subclass of Image, while every other layout types its Image
                // column as the Image base class.
                dataTableColumn = new DataColumn("Image", typeof(Bitmap));
                // The "Hidden" extended property tells the view whether to show the column. Here
                // every mail column but Tag is marked visible.
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                // Columns.Add fixes ordinals by insertion order, so Image is ordinal 0 here and
                // Tag, added last, is ordinal 6.
                dataTable.Columns.Add(dataTableColumn);
                // Clearing the local between columns does not affect the table, which keeps its
                // own reference to each added column.
                dataTableColumn = null;

                dataTableColumn = new DataColumn("From", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Subject", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("To", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Sent Date is typed DateTime and Size(KB) int, so sorting on them compares dates
                // and numbers. The other layouts store their date-like values as strings.
                dataTableColumn = new DataColumn("Sent Date", typeof(DateTime));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Size(KB)", typeof(int));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Tag holds the underlying item object for the row. It is hidden, as in the other
                // views.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "MailsDataTable", ex);
            }
            // May be a partly built table after a logged error, so a caller cannot assume all
            // seven columns are present.
            return dataTable;
        }

        /// <summary>
        /// This method is used to create the CalendarsDataTable
        /// Data table for calendar entries, header lables are same as in MSG VIewer DAT file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable CalendarsDataTable()
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Boolean checkbox column that every layout except mails opens with. At ordinal 0,
                // it shifts all later columns by one compared with the mail table.
                dataTableColumn = new DataColumn("Select All", typeof(bool));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Typed as the Image base class, so any Image subclass, Bitmap included, can be
                // stored in this column.
                dataTableColumn = new DataColumn("Image", typeof(Image));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Subject", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Location", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Start and End are string columns, so sorting compares text, and callers must
                // supply values already formatted for display.
                dataTableColumn = new DataColumn("Start", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("End", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Recurrence Pattern and Tag are the only hidden columns in this nine-column
                // layout.
                dataTableColumn = new DataColumn("Recurrence Pattern", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Categories", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Tag closes every layout and is always hidden; in this table it sits at ordinal
                // 8.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "CalendarsdataTable", ex);
            }
            // Same contract as the mail builder: null only if the DataTable constructor failed,
            // otherwise the columns added so far.
            return dataTable;
        }

        /// <summary>
        /// This method is used to create the ContactsDataTable
        /// Data table for Contacts entries, header lables are same as in MSG VIewer header.htm file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable ContactsDataTable()
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Contacts have the widest layout, twelve columns, running from Select All at
                // ordinal 0 to Tag at ordinal 11.
                dataTableColumn = new DataColumn("Select All", typeof(bool));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Image", typeof(Image));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Full Name", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Company", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("File As", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Business Phone", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Business Fax", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Home Phone", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Mobile Phone", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // The only boolean column besides Select All. Because it is hidden, its value
                // stays in the row for code to read without being shown.
                dataTableColumn = new DataColumn("Journal", typeof(System.Boolean));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Categories", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // As in every layout, Tag is last and hidden, here at ordinal 11.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "ContactsDataTable", ex);
            }
            // Returned even after a logged failure, in which case the later columns may be
            // missing.
            return dataTable;
        }

        /// <summary>
        /// This method is used to create the NotesDataTable
        /// Data table for Notes entries, header lables are same as in MSG VIewer header.htm file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable NotesDataTable()
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Notes use the smallest layout, five columns, and have no Image column, so
                // Subject follows Select All directly at ordinal 1.
                dataTableColumn = new DataColumn("Select All", typeof(bool));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Subject", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Created is kept as a string, like the date-like columns in the calendar, task
                // and journal layouts.
                dataTableColumn = new DataColumn("Created", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Categories", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Tag is hidden and last, ordinal 4 in this layout.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", ex);
            }
            return dataTable;
        }

        /// <summary>
        /// This method is used to create the TasksDataTable
        /// Data table for Tasks entries, header lables are same as in MSG VIewer header.htm file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable TasksDataTable()
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Tasks open with Select All and then Image, as calendars and contacts do, so Task
                // Subject lands at ordinal 2.
                dataTableColumn = new DataColumn("Select All", typeof(bool));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Image", typeof(Image));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Task Subject", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Status", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Due Date", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Hidden string column at ordinal 5. With In Folder and Tag also hidden, six of
                // the nine columns are visible.
                dataTableColumn = new DataColumn("% Date", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Categories", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("In Folder", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Tag is ordinal 8, the same position as in the calendar layout, since both tables
                // have nine columns.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", ex);
            }
            // Also returned after a logged failure, possibly with only some of the columns added.
            return dataTable;
        }

        /// <summary>
        /// This method is used to create the JournalDataTable
        /// Data table for Journal entries, header lables are same as in MSG VIewer header.htm file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Data.DataTable JournalDataTable()
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                DataColumn dataTableColumn;
                // Journal hides more columns than any other layout: Entry Type, Contact,
                // Categories and Tag, four of nine.
                dataTableColumn = new DataColumn("Select All", typeof(bool));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Image", typeof(Image));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Hidden although it sits among the leading columns at ordinal 2, so the visible
                // Subject appears right after Image.
                dataTableColumn = new DataColumn("Entry Type", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Subject", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Start", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Duration is a string as well, so any unit or format must already be written into
                // the value.
                dataTableColumn = new DataColumn("Duration", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", false);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                dataTableColumn = new DataColumn("Contact", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Categories is visible in every other layout that has it, but hidden here.
                dataTableColumn = new DataColumn("Categories", typeof(string));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;

                // Tag again comes last and is hidden, at ordinal 8.
                dataTableColumn = new DataColumn("Tag", typeof(object));
                dataTableColumn.ExtendedProperties.Add("Hidden", true);
                dataTable.Columns.Add(dataTableColumn);
                dataTableColumn = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(Class_Name, "JournalDataTable", ex);
            }
            // As with the other builders, a logged failure can leave this a partly built table.
            return dataTable;
        }
        #endregion #region Datatables

        #endregion Private methods
    }
}
