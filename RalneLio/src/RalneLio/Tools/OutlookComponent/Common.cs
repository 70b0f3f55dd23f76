using System.Globalization;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Values shared by the forms, presenters and the view manager of the component.
    /// </summary>
    internal static class Common
    {
        #region Fields

        /// <summary>
        /// Scan mode chosen in the Add File dialog for the next reader.
        /// </summary>
        internal static TORTEZA.MailExaminerCommon.ScanType Scantype;

        /// <summary>
        /// True while the program runs without a licence; export is then refused.
        /// </summary>
        internal static bool IsDemoVersion = true;

        /// <summary>
        /// True when App.config says ReleaseBuild = "true".
        /// </summary>
        internal static bool IsReleaseBuild;

        #endregion

        #region Nested types

        /// <summary>
        /// Settings and names read by the whole component.
        /// </summary>
        internal static class Strings
        {
            internal static string Company;
            internal static string Product;
            internal static string Version;
            internal static string ProductWebsite;
            internal static string ReleaseBuild;

            /// <summary>
            /// Application data folder created at start (CreateAppDir).
            /// </summary>
            internal static string AppDirPath;

            /// <summary>
            /// Culture the resource strings are read in.
            /// </summary>
            internal static CultureInfo AppLanguage = CultureInfo.CurrentUICulture;

            /// <summary>
            /// Keys of the tree icons in the form's image list.
            /// </summary>
            internal static class IconKeys
            {
                internal static string FileIcon_16 = "FileIcon_16";
                internal static string FileIcon_24 = "FileIcon_24";
                internal static string Inbox = "Inbox";
                internal static string Outbox = "Outbox";
                internal static string Calendar = "Calendar";
                internal static string Contacts = "Contacts";
                internal static string DeletedItems = "DeletedItems";
                internal static string Drafts = "Drafts";
                internal static string FolderIcon = "FolderIcon";
                internal static string Journal = "Journal";
                internal static string JunkEmail = "JunkEmail";
                internal static string Notes = "Notes";
                internal static string SearchRoot = "SearchRoot";
                internal static string SentItems = "SentItems";
                internal static string Tasks = "Tasks";
                internal static string RssFeeds = "RssFeeds";
            }

            /// <summary>
            /// Names of the list and detail views, as used by AttributeManager and UserInput.
            /// </summary>
            internal static class ViewNames
            {
                internal const string _MailsViewUserControl = "MailsViewUserControl";
                internal const string _MailViewUserControl = "MailViewUserControl";
                internal const string _CalendarsViewUserControl = "CalendarsViewUserControl";
                internal const string _CalendarViewUserControl = "CalendarViewUserControl";
                internal const string _ContactsViewUserControl = "ContactsViewUserControl";
                internal const string _ContactViewUserControl = "ContactViewUserControl";
                internal const string _TasksViewUserControl = "TasksViewUserControl";
                internal const string _TaskViewUserControl = "TaskViewUserControl";
                internal const string _NotesViewUserControl = "NotesViewUserControl";
                internal const string _NoteViewUserControl = "NoteViewUserControl";
                internal const string _JournalsViewUserControl = "JournalsViewUserControl";
                internal const string _JournalViewUserControl = "JournalViewUserControl";
            }
        }

        /// <summary>
        /// Texts shown to the user.
        /// </summary>
        internal static class Message
        {
            internal static string SCAN_COMPLETE = "Scanning of the file is complete.";
            internal static string FILE_ALREADY_ADDED = "This file has already been added.";
            internal static string DEMO_VERSION = "Export is not available in the demo version. Please activate the product to export items.";
            internal static string EXPORT_COMPLETE = "Export is complete.";
            internal static string ASK_EXIT = "Do you want to exit?";
        }

        /// <summary>
        /// Objects shared by the forms.
        /// </summary>
        internal static class ClassObjects
        {
            internal static SYSLocalLibrary.ClassResourceManager ResourceStrManager;
        }

        internal enum ExportType { PST, MSG, EML, PDF, SINGLE_FILE }

        internal enum NamingConvention
        {
            Subject,
            Subject_Date_DD_MM_YYYY,
            From_Subject_Date_YYYY_MM_DD,
            Date_DD_MM_YYYY_From_Subject,
            Date_YYYY_MM_DD_From_Subject,
            Date_MM_DD_YYYY_Subject_From,
            Date_YYYY_MM_DD_Subject
        }

        internal enum NodeType { FileNode, Mailbox, Folder }

        internal enum TreeName
        {
            sysTreeView_Mails,
            sysTreeView_Calendar,
            sysTreeView_Contacts,
            sysTreeView_Notes,
            sysTreeView_Tasks,
            sysTreeView_Journal,
            sysTreeView_FolderList
        }

        /// <summary>
        /// What a tree node stands for: an added file, its mailbox or one of its folders.
        /// </summary>
        internal class NodeInfo
        {
            internal object Fldr;
            internal string FilePath;
            internal NodeType Nodetype;
            internal string NodeText;
            internal bool IsCntUpdated;
            internal bool Processed;
        }

        /// <summary>
        /// What to export and where, as chosen in the export options screen.
        /// </summary>
        internal class ExportInfo
        {
            internal string WriterName;
            internal ExportType ExpType;
            internal string DestFilePath;
            internal string DestFileNameWithOutExt;
            internal string DestFolderPath;
            internal NamingConvention NameConv;
            internal object ExportItem;
        }

        #endregion
    }
}
