/*
 * Connects the Outlook-style form to reader and writer plug-ins, keeping per-file state in static
 * dictionaries keyed by each reader's GUID string. Scan loads the reader named in a decrypted XML
 * file and subscribes to its events. Those events add tree nodes and fill one DataTable per folder
 * for the grid controls, or, while ExportFlag is set, export each item at once. Selecting a grid
 * row loads the full item into a detail control, and Export loads a writer and sends one item or
 * every checked row. StoreOutlookStyleUiObj and DisplayView must run first, since the handlers use
 * the form and the cached controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using System.Collections;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using RalneLio.Tools.OutlookComponent.Properties;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.ReaderManager;
using TORTEZA.WriterManager;
using Mode = TORTEZA.MailExaminerCommon.Mode;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {        
        #region Generic Member Variables

        /// <summary>
        /// Label passed to the logger's constructor and as the first argument of every LogError
        /// call in this class, so all errors logged here carry this one string whatever method
        /// raised them.
        /// </summary>
        private const string CLASS_NAME = "NavigationManager";
        /// <summary>
        /// Created in the static constructor before Init runs, so a failure inside Init can already
        /// be logged. Every catch block in this class writes through it.
        /// </summary>
        private static ExceptionLogger LogObj;
        /// <summary>
        /// The form that hosts the tree, the grids and the progress display. Only
        /// StoreOutlookStyleUiObj assigns it, and almost every handler here dereferences it, so
        /// until it is stored those handlers throw and their catch blocks only log the error.
        /// </summary>
        private static OutlookStyleUIView OutlookStyleUIObj;
        /// <summary>
        /// Created in Init and used by DisplayView to look up the attributes of each view name, for
        /// cached views as well as new ones.
        /// </summary>
        private static AttributeManager AttrManagerObj;
        #endregion

        #region Delegates

        /// <summary>
        /// These delegate types let form methods be passed to Control.Invoke and BeginInvoke, which
        /// take a Delegate rather than a bare method group. Each cast below must match the form
        /// method's parameter list exactly, or the cast does not compile.
        /// </summary>
        private delegate void SetFolderItemCount(FolderID f_FoldID, string p_filePath, uint f_ItemCnt);
        private delegate void SetStatus(string p_Status);
        /// <summary>
        /// Wraps AddFolderToTreeView for the file, mailbox and folder nodes that Scan and the
        /// reader events add.
        /// </summary>
        private delegate void m_AddNodeDel(Common.NodeInfo p_NodeInfoObj);
        /// <summary>
        /// Returns object, so callers cast the Invoke result to Folder. The folder id and the file
        /// path together pick the right subtree when several files are open.
        /// </summary>
        private delegate object m_GetFolderFromTreeView(FolderID p_FolderIDObj, string p_FilePath);
        private delegate void m_RefreshUsrCtrl();
        /// <summary>
        /// Used with BeginInvoke to post scan percentages to SetScanProgress without waiting for
        /// the UI.
        /// </summary>
        private delegate void m_SetProgressDel(int p_Percent);
        #endregion

        #region Scanning Member Variables
        /// <summary>
        /// Path most recently passed to Scan. The mailbox and folder event handlers copy it into
        /// every node they create, because their events carry no path, so those nodes get whatever
        /// path was set last.
        /// </summary>
        private static string m_SelectedFilePath;
        /// <summary>
        /// Writer created by Export from the writer XML entry. The event-driven export branches and
        /// the Export* helpers all call AddItem on it, and each Export call replaces it with a new
        /// one.
        /// </summary>
        private static IWriter m_IWriterObj;
        /// <summary>
        /// Base file name, without extension, given to every item when the export type is
        /// SINGLE_FILE. Other export types build a name for each item instead.
        /// </summary>
        private static string m_DestFileName;
        /// <summary>
        /// Destination folder set by Export. The reader event handlers and the EML copy in
        /// ExportMail use it, while the writer path in the Export* helpers uses the folder passed
        /// to them as a parameter.
        /// </summary>
        private static string m_DestFolderPath;
        /// <summary>
        /// Chooses between one shared file name (SINGLE_FILE), a name built per item, or, for mail
        /// only, a direct copy of the EML file.
        /// </summary>
        private static Common.ExportType m_ExportType;
        /// <summary>
        /// Naming convention applied to mail file names through GetFileNameFromNamingConvention.
        /// Other item types ignore it.
        /// </summary>
        private static Common.NamingConvention m_NamingConv;
        /// <summary>
        /// Number of items exported in the current export. Export resets it to 0, each exported
        /// item adds 1, and the new value is sent to the form as text.
        /// </summary>
        private static int ExpItmCnt = 0;
        /// <summary>
        /// Reader id of the folder last opened in GetFolderItems. RemoveFileInfoFrmDtStruct
        /// compares it with the closed file's reader to decide whether the grids must be blanked.
        /// </summary>
        private static string m_CurrentlyViewedReadrId;
        #endregion

        #region User Control
        /// <summary>
        /// Caches one control per view name. DisplayView fills it, and the handlers fetch controls
        /// through the indexer, which throws KeyNotFoundException for a view that was never
        /// created; the surrounding catch blocks then only log it.
        /// </summary>
        private static Dictionary<string, IView> ViewDict;
        #endregion

        #region Reader Dictionaries
        /// <summary>
        /// Reader id to reader object. Every preview, attachment and export lookup goes through
        /// this map, so once a file is removed those lookups throw and are logged.
        /// </summary>
        private static Dictionary<string, IReader2> m_ReaderId_ReaderObj;
        /// <summary>
        /// Reader id to the scanned file path. The form needs the path together with a folder id to
        /// find a folder's node when several files are open.
        /// </summary>
        private static Dictionary<string, string> m_ReaderId_FilePath;
        /// <summary>
        /// File path to reader, used by StopScan and RemoveFileInfoFrmDtStruct, which receive only
        /// a path. Keys are the path strings exactly as passed to Scan, so a differently spelled
        /// path to the same file does not match.
        /// </summary>
        private static Dictionary<string, IReader2> m_FilePath_ReaderObj;
        /// <summary>
        /// Scan type each reader was opened with. The found-item handlers read it on every item to
        /// decide whether grids update while the scan runs.
        /// </summary>
        private static Dictionary<string, ScanType> m_Readerid_ScanType;
        /// <summary>
        /// Folder-to-table map created for the first listed item of a reader. After it is added to
        /// m_ReaderId_Dict the same object is reached through that outer map, and this field is
        /// overwritten when the next new reader appears.
        /// </summary>
        private static Dictionary<string, DataTable> m_FoldId_Dt_Dict;
        /// <summary>
        /// Two-level cache: reader id, then the key from GetUniqueFolderID, then the grid table for
        /// that folder. Found-item handlers add rows to it, GetFolderItems rebinds cached tables
        /// from it, and ExportAllSelectedItems walks all of it.
        /// </summary>
        private static Dictionary<string, Dictionary<string, DataTable>> m_ReaderId_Dict;
        /// <summary>
        /// Folders chosen by the user, grouped by reader id. AddFolderIdToSelectedList maintains it
        /// and RemoveFileInfoFrmDtStruct drops a reader's entry on close.
        /// </summary>
        internal static Dictionary<string, ArrayList> m_SelectedMailFolders;
        #endregion

        #region Export member variables
        /// <summary>
        /// While true, the found-item handlers export items instead of adding grid rows, and folder
        /// item counts are not written to the tree.
        /// </summary>
        internal static bool ExportFlag = false;
        /// <summary>
        /// Once true, the event export branches ignore every further item and
        /// ExportAllSelectedItems returns before its next row. This class only reads the flag; it
        /// never assigns it.
        /// </summary>
        internal static bool m_ExpStopFlag = false;
        #endregion

        /// <summary>
        /// True when at least one selected folder, across all readers, is a mail or Unknown folder.
        /// Selection sets it directly; removal recomputes it from the remaining folders.
        /// </summary>
        internal static bool m_MailFolderSelected = false;

        #region Generic Methods

        /// <summary>
        /// Runs once, before the first access to any static member, so the dictionaries exist
        /// before Scan, DisplayView or any event handler touches them.
        /// </summary>
        static ViewManager()
        {
            LogObj = new ExceptionLogger(CLASS_NAME);
            // Init must follow the logger creation, because Init's catch block logs through
            // LogObj.
            Init();
        }

        /// <summary>
        /// Creates the caches that every other method indexes. m_FoldId_Dt_Dict is not created
        /// here; the first found item of each reader creates it.
        /// </summary>
        private static void Init()
        {
            try
            {
                AttrManagerObj = new AttributeManager();
                ViewDict = new Dictionary<string, IView>();
                m_ReaderId_ReaderObj = new Dictionary<string, IReader2>();
                m_ReaderId_FilePath = new Dictionary<string, string>();
                m_FilePath_ReaderObj = new Dictionary<string, IReader2>();
                m_Readerid_ScanType = new Dictionary<string, ScanType>();
                m_ReaderId_Dict = new Dictionary<string, Dictionary<string, DataTable>>();
                m_SelectedMailFolders = new Dictionary<string, ArrayList>();

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "Init", e);
            }
        }
        #endregion

        #region Private Methods For handling user controls

        /// <summary>
        /// Builds a new control for a view name and wires its events to the handlers in this class.
        /// Grid views get their column layout from UserInput.GetDataTable, and detail views start
        /// empty. Unknown names or a failure return null, and DisplayView caches that null.
        /// </summary>
        private static IView GetViewObject(string ViewName)
        {
            try
            {
                switch (ViewName)
                {
                    case Common.Strings.ViewNames._MailsViewUserControl://UIUserControls
                        {
                            // UserInput.GetDataTable with this same name also builds the tables
                            // the found-item handlers fill, so the grid and the data bound to it
                            // later share one column layout.
                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._MailsViewUserControl);
                            MailsViewUserControl MailsViewObj = new MailsViewUserControl(viewDataTable);
                            // Fires with the selected row's MailID. The handler loads that mail in
                            // Preview mode into the preview tab control cached in ViewDict.
                            MailsViewObj.eGetMailObject += new MailsViewUserControl.GetMailObject(MailsViewObj_eGetMailObject);
                            // Fires when the grid's header checkbox changes; the handler forwards
                            // the new state to the mail tree.
                            MailsViewObj.evt_TopCkBoxChecked += new MailsViewUserControl.del_TopCkBoxChecked(MailsViewObj_evt_TopCkBoxChecked);
                            return MailsViewObj;
                        }
                        
                    case Common.Strings.ViewNames._MailViewUserControl://UserviewControl
                        {
                            SysMailPreviewTabControl MailViewObj = new SysMailPreviewTabControl();
                            // These are static properties, so the home image and first-image flag
                            // apply to every SysPreviewTabControl instance, not only to this one.
                            SysPreviewTabControl.Image_HomePageFilePath = UserInput.HomeImage;
                            SysPreviewTabControl.IsFirstImage = true;
                            // The preview control raises OnRequestItem with an AttachmentID when
                            // it needs an attachment, and the handler returns the Attachment
                            // object from the item's reader.
                            MailViewObj.OnRequestItem += new SysPreviewTabControl.RequestItem(MailViewObj_OnRequestItem);
                            // Sets the remaining static paths (app folder, temp folder, no-preview
                            // image, DSO framer DLL, attachment icon XML) before the control is
                            // returned and shown.
                            SetMailPreviewTabCtrlProperties(MailViewObj);
                            return MailViewObj;
                        }
                        
                    case Common.Strings.ViewNames._CalendarsViewUserControl://UIUserControls
                        {
                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._CalendarsViewUserControl);
                            // The grid is created around an empty schema table; rows arrive later
                            // through AssignDataTable from the found-item handlers or
                            // GetFolderItems.
                            CalendarsViewUserControl CalendarsViewObj = new CalendarsViewUserControl(viewDataTable);
                            CalendarsViewObj.eGetCalendarObject += new CalendarsViewUserControl.GetCalendarObject(CalendarsViewObj_eGetCalendarObject);
                            // The header checkbox of the calendar grid is forwarded to the
                            // calendar tree.
                            CalendarsViewObj.evt_TopCkBoxChecked += new CalendarsViewUserControl.del_TopCkBoxChecked(CalendarsViewObj_evt_TopCkBoxChecked);
                            return CalendarsViewObj;
                        }

                        
                    case Common.Strings.ViewNames._CalendarViewUserControl://UIUserControls.Task

                        {
                            SysPreviewControls.UserControls.Task.DetailCalendarView CalendarViewObj = new SysPreviewControls.UserControls.Task.DetailCalendarView();
                            // The detail view asks for attachment bytes by AttachmentID. The
                            // handler resolves the reader from the id and returns the bytes, or
                            // null on any failure.
                            CalendarViewObj.EventGetSelectedAttachmentData += new SysPreviewControls.UserControls.Task.DetailCalendarView.GetSelectedAttachmentData(CalendarViewObj_EventGetSelectedAttachmentData);

                            return CalendarViewObj;
                        }

                        
                    case Common.Strings.ViewNames._ContactsViewUserControl://UIUserControls
                        {
                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._ContactsViewUserControl);
                            // Contact grid with the same selection and header-checkbox wiring as
                            // the other grids.
                            ContactsViewUserControl ContactsViewObj = new ContactsViewUserControl(viewDataTable);
                            ContactsViewObj.eGetContactObject += new ContactsViewUserControl.GetContactObject(ContactsViewObj_eGetContactObject);
                            ContactsViewObj.evt_TopCkBoxChecked += new ContactsViewUserControl.del_TopCkBoxChecked(ContactsViewObj_evt_TopCkBoxChecked);
                            return ContactsViewObj;
                        }
                        
                    case Common.Strings.ViewNames._ContactViewUserControl://UIUserControls.Contacts
                        {
                            // No attachment handler is wired for the contact detail view, unlike
                            // the task, calendar and journal detail views, so it is filled only
                            // through AssignValues.
                            SysPreviewControls.UserControls.Contacts.DetailContactView ContactViewObj = new SysPreviewControls.UserControls.Contacts.DetailContactView();
                            return ContactViewObj;
                        }
                        
                    case Common.Strings.ViewNames._TasksViewUserControl://UIUserControls
                        {
                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._TasksViewUserControl);
                            // Task grid built on the task schema table; selection fills the task
                            // detail view.
                            TasksViewUserControl TasksViewObj = new TasksViewUserControl(viewDataTable);
                            TasksViewObj.eGetTaskObject += new TasksViewUserControl.GetTaskObject(TasksViewObj_eGetTaskObject);
                            TasksViewObj.evt_TopCkBoxChecked += new TasksViewUserControl.del_TopCkBoxChecked(TasksViewObj_evt_TopCkBoxChecked);
                            return TasksViewObj;
                        }
                        
                    case Common.Strings.ViewNames._TaskViewUserControl://UIUserControls.Task
                        {
                            SysPreviewControls.UserControls.Task.DetailTaskView TaskViewObj = new SysPreviewControls.UserControls.Task.DetailTaskView();
                            // Task attachments are served by
                            // TaskViewObj_EventGetSelectedAttachmentData, which returns the raw
                            // bytes.
                            TaskViewObj.EventGetSelectedAttachmentData += new SysPreviewControls.UserControls.Task.DetailTaskView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);
                            return TaskViewObj;
                        }

                        
                    case Common.Strings.ViewNames._NotesViewUserControl://UIUserControls
                        {
                            // Notes grid with the same wiring; its rows carry fewer columns than
                            // the other grids.
                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._NotesViewUserControl);
                            NotesViewUserControl NotesViewObj = new NotesViewUserControl(viewDataTable);
                            NotesViewObj.eGetNoteObject += new NotesViewUserControl.GetNoteObject(NotesViewObj_eGetNoteObject);
                            NotesViewObj.evt_TopCkBoxChecked += new NotesViewUserControl.del_TopCkBoxChecked(NotesViewObj_evt_TopCkBoxChecked);
                            return NotesViewObj;
                        }
                        
                    case Common.Strings.ViewNames._NoteViewUserControl:
                        {                            
                            // The note detail view has no events wired;
                            // NotesViewObj_eGetNoteObject fills it directly.
                            SysPreviewControls.UserControls.DetailNoteView NoteViewObj = new SysPreviewControls.UserControls.DetailNoteView();
                            return NoteViewObj;
                        }
                        
                    case Common.Strings.ViewNames._JournalsViewUserControl:
                        {

                            DataTable viewDataTable = UserInput.GetDataTable(Common.Strings.ViewNames._JournalsViewUserControl);
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl JournalsViewObj =
                                new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl(viewDataTable);
                            // Journal grid and detail controls come from a different namespace
                            // than the other grids, so their full type names are written out here
                            // and in every cast of them below.
                            JournalsViewObj.eGetJournalObject += new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl.GetJournalObject(JournalsViewObj_eGetJournalObject);
                            JournalsViewObj.evt_TopCkBoxChecked += new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl.del_TopCkBoxChecked(JournalsViewObj_evt_TopCkBoxChecked);
                            return JournalsViewObj;
                        }
                        
                    case Common.Strings.ViewNames._JournalViewUserControl:
                        {
                            SysPreviewControls.UserControls.Journal.DetailJournalView JournalViewObj = new SysPreviewControls.UserControls.Journal.DetailJournalView();
                            // The journal detail view uses its own GetAttachmentData delegate
                            // type; the handler has the same body as the task and calendar ones.
                            JournalViewObj.EventGetSelectedAttachmentData += new SysPreviewControls.UserControls.Journal.DetailJournalView.GetAttachmentData(JournalViewObj_EventGetSelectedAttachmentData);
                            return JournalViewObj;
                        }
                    // Unrecognized names fall through to the final return, giving null.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetViewObject", e);
            }
            return null;
        }

        #endregion

        #region User Control Event Methods

        /// <summary>
        /// Forwards the journal grid's header checkbox state to CheckSelectedTreeViewNode for the
        /// journal tree. The TopCkBoxChecked handlers that follow do the same for their own trees,
        /// and any exception, such as the form not being stored yet, is only logged.
        /// </summary>
        private static void JournalsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Journal, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_evt_TopCkBoxChecked", ex);
            }
        }

        private static void NotesViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Notes, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void TasksViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Tasks, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_evt_TopCkBoxChecked", ex);
            }
        }

        private static void ContactsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Contacts, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void CalendarsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Calendar, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        

        private static void MailsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Mails, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_TopCkBoxChecked", ex);
            }
        }


        /// <summary>
        /// Passes the item id straight to the form's Export method. The handlers from here to
        /// MailsViewObj_evt_ExportMail differ only in their parameter name and log label.
        /// </summary>
        private static void JournalsViewObj_evt_ExportJournal(object p_JournalId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_JournalId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_evt_ExportJournal", ex);
            }
        }

        private static void NotesViewObj_evt_ExportNote(object p_NoteId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_NoteId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_evt_ExportNote", ex);
            }
        }

        private static void TasksViewObj_evt_ExportTask(object p_TaskId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_TaskId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_evt_ExportTask", ex);
            }
        }

        private static void ContactsViewObj_evt_ExportContact(object p_ContactId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_ContactId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_evt_ExportContact", ex);
            }
        }

        private static void CalendarsViewObj_evt_ExportCalendar(object p_CalendarId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_CalendarId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_evt_ExportCalendar", ex);
            }
        }        

        private static void MailsViewObj_evt_ExportMail(object p_MailId)
        {
            try
            {
                OutlookStyleUIObj.Export(p_MailId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_ExportMail", ex);
            }
        }

        #endregion

        /// <summary>
        /// Provides attachment to Task Preview
        /// </summary>
        /// <param name="SelectedAttachmentID"></param>
        /// <returns></returns>
        private static byte[] TaskViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            // The cast throws if the argument is not an AttachmentID; the catch then logs and
            // returns null, which the detail view receives as no data.
            try
            {
                AttachmentID _AttachmentID = (AttachmentID)SelectedAttachmentID;
                // The reader is found through the GUID carried in the attachment id. The lookup
                // fails if the file was closed after the preview was opened.
                IReader2 m_IReader = m_ReaderId_ReaderObj[_AttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                // If the reader returns null for the attachment, reading AsArray throws and the
                // catch returns null as well.
                Attachment Attachment = m_IReader.GetAttachment(_AttachmentID);
                return Attachment.AsArray;
                
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TaskViewObj_EventGetSelectedAttachmentData", ex);
                return null;
            }
        }

        /// <summary>
        /// Provides attachment to Journal Preview
        /// </summary>
        /// <param name="SelectedAttachmentID"></param>
        /// <returns></returns>
        private static byte[] JournalViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            // Same lookup as the task version: the reader id is read from the attachment id's
            // item, folder and mailbox ids, so the file must still be open.
            try
            {
                AttachmentID _AttachmentID = (AttachmentID)SelectedAttachmentID;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_AttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment Attachment = m_IReader.GetAttachment(_AttachmentID);
                return Attachment.AsArray;

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalViewObj_EventGetSelectedAttachmentData", ex);
                return null;
            }
        }

        /// <summary>
        /// Provides attachment to Calendar Preview
        /// </summary>
        /// <param name="SelectedAttachmentID"></param>
        /// <returns></returns>
        private static byte[] CalendarViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID _AttachmentID = (AttachmentID)SelectedAttachmentID;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_AttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                // Calendar attachments follow the same path; a closed file makes the dictionary
                // lookup throw KeyNotFoundException, which is logged and answered with null.
                Attachment Attachment = m_IReader.GetAttachment(_AttachmentID);
                return Attachment.AsArray;

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarViewObj_EventGetSelectedAttachmentData", ex);
                return null;
            }
        }
        
        /// <summary>
        /// Method to set the properties of the mail preview table
        /// </summary>
        /// <param name="MailViewObj"></param>
        private static void SetMailPreviewTabCtrlProperties(SysMailPreviewTabControl MailViewObj)
        {
            // Assigns static properties of the preview controls, so every preview control created
            // afterwards uses these paths too.
            try
            {
                // This app folder is also the destination path Scan gives readers, and
                // ClearTempFiles deletes the files in it.
                SysPreviewTabControl.AppDestinationPath = Common.Strings.AppDirPath;
                SysPreviewTabControl.PreviewFolderPath = UserInput.TempFolderPath;
                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = UserInput.NoPreviewAvailableFilePath;
                SysPreviewTabControl.DSOFramerDllPath = UserInput.DSOFramerDllPath;
                // Only the attachment icon XML path is set on SysMailPreviewTabControl itself; the
                // other paths belong to the shared base control type.
                SysMailPreviewTabControl.AttachmentIconPathXML = UserInput.AttachmentIconXMLFIlePath;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", ex);
            }
        }

        /// <summary>
        /// This event is called by the OnRequestObject event in the SysMailPreviewTabControl
        /// This event  supplies the hyperlinked attachment to be previewed
        /// </summary>
        /// <param name="p_itemID"></param>
        /// <returns></returns>
        private static object MailViewObj_OnRequestItem(object p_itemID)
        {
            try
            {
                // Unlike the detail-view attachment handlers, this returns the Attachment object
                // itself rather than its bytes.
                AttachmentID _AttachmentID = (AttachmentID)p_itemID;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_AttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                
                // A missing reader or attachment ends in the catch, which logs and returns null to
                // the preview control.
                Attachment attachment = m_IReader.GetAttachment(_AttachmentID);
                return attachment;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", ex);
                return null;
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the Journal preview user control
        /// </summary>
        /// <param name="p_JournalObj"></param>
        private static void JournalsViewObj_eGetJournalObject(object p_JournalObj)
        {
            try
            {
                // A null id is logged and ignored, leaving the detail view showing whatever it
                // showed before.
                if (p_JournalObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "JournalsViewObj_eGetJournalObject", "Note object is null");
                    return;
                }
                JournalID _ItemID = (JournalID)p_JournalObj;
                // The reader is chosen by the reader id embedded in the journal id; a closed file
                // makes this lookup throw.
                IReader2 m_IReader = m_ReaderId_ReaderObj[_ItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                // Actual mode is used for journals, notes, calendars, tasks and contacts; only the
                // mail preview handler uses Preview mode.
                objGetParams.EnumMode = Mode.Actual;
                JournalItem JournalObj = m_IReader.GetJournal(objGetParams, _ItemID);
                // Requires DisplayView to have created and cached the journal detail view;
                // otherwise the indexer throws and the selection is only logged.
                SysPreviewControls.UserControls.Journal.DetailJournalView JournalViewObj =
                   (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict[Common.Strings.ViewNames._JournalViewUserControl];
                JournalViewObj.AssignValues(JournalObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_eGetJournalObject", ex);
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the Notes preview user control
        /// </summary>
        /// <param name="p_NoteObj"></param>
        private static void NotesViewObj_eGetNoteObject(object p_NoteObj)
        {
            try
            {
                if (p_NoteObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "NotesViewObj_eGetNoteObject", "Note object is null");
                    return;
                }

                // Same flow as the journal handler: id to reader, full item fetch in Actual mode,
                // then AssignValues on the cached note detail view.
                NoteID _ItemID = (NoteID)p_NoteObj;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_ItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                objGetParams.EnumMode = Mode.Actual;
                NoteItem NoteObj = m_IReader.GetNote(objGetParams, _ItemID);
                SysPreviewControls.UserControls.DetailNoteView NoteViewObj = 
                    (SysPreviewControls.UserControls.DetailNoteView)ViewDict[Common.Strings.ViewNames._NoteViewUserControl];
                // The fetched note is passed on as returned, including when the reader returns
                // null.
                NoteViewObj.AssignValues(NoteObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_eGetNoteObject", ex);
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the Calendar preview user control
        /// </summary>
        /// <param name="p_CalendarObj"></param>
        private static void CalendarsViewObj_eGetCalendarObject(object p_CalendarObj)
        {
            try
            {
                // Unlike the note and journal handlers, a null calendar id returns without
                // logging.
                if (p_CalendarObj == null)
                {
                    return;
                }
                AppointmentID _ItemID = (AppointmentID)p_CalendarObj;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_ItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                objGetParams.EnumMode = Mode.Actual;
                // The whole appointment is fetched on every row selection; nothing here caches
                // detail items between selections.
                AppointmentItem CalendarObj = m_IReader.GetCalendar(objGetParams, _ItemID);

                //Assigning values to detail view
                SysPreviewControls.UserControls.Task.DetailCalendarView CalendarViewObj =
                    (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict[Common.Strings.ViewNames._CalendarViewUserControl];
                CalendarViewObj.AssignValues(CalendarObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_eGetCalendarObject", ex);
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the Task preview user control
        /// </summary>
        /// <param name="p_TaskIdObj"></param>
        private static void TasksViewObj_eGetTaskObject(object p_TaskIdObj)
        {
            try
            {
                // A null task id returns silently, leaving the task detail view unchanged.
                if (p_TaskIdObj == null)
                {
                    return;
                }
                TaskID _TaskID = (TaskID)p_TaskIdObj;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_TaskID.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                objGetParams.EnumMode = Mode.Actual;
                // The task is read again from the reader each time, so the detail view always
                // reflects the reader's current data.
                TaskItem taskObject = m_IReader.GetTask(objGetParams, _TaskID);

                //Assigning values to detail view                
                SysPreviewControls.UserControls.Task.DetailTaskView TaskViewObj =
                    (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict[Common.Strings.ViewNames._TaskViewUserControl];
                TaskViewObj.AssignValues(taskObject);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_eGetTaskObject", ex);
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the Contact preview user control
        /// </summary>
        /// <param name="p_ContactIdObj"></param>
        private static void ContactsViewObj_eGetContactObject(object p_ContactIdObj)
        {
            try
            {
                // There is no null check here: a null id passes the cast and fails at the
                // dictionary lookup below, and the catch logs it.
                ContactID _ItemID = (ContactID)p_ContactIdObj;
                IReader2 m_IReader = m_ReaderId_ReaderObj[_ItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                objGetParams.EnumMode = Mode.Actual;
                ContactItem ContactObj = m_IReader.GetContact(objGetParams, _ItemID);

                SysPreviewControls.UserControls.Contacts.DetailContactView ContactViewObj =
                    (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict[Common.Strings.ViewNames._ContactViewUserControl];
                // AssignValues receives the contact exactly as the reader returned it.
                ContactViewObj.AssignValues(ContactObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_eGetContactObject", ex);
            }
        }

        /// <summary>
        /// Event to fetch the selected item for preview and assigns it to the
        ///  mail preview user control
        /// </summary>
        ///<param name="p_MailIdObj"></param>
        private static void MailsViewObj_eGetMailObject(object p_MailIdObj)
        {
            try
            {
                // The cast requires the grid's row id to be a MailID; any other id type throws
                // InvalidCastException, which is logged.
                MailID MailIdObj = (MailID)p_MailIdObj;
                IReader2 m_IReader = m_ReaderId_ReaderObj[MailIdObj.m_objFolderID.m_objMailboxId.m_strReaderID];
                GetParams objGetParams = new GetParams();
                // Preview mode is used for on-screen display; ExportMail fetches the same mail
                // again in Actual mode with attachments.
                objGetParams.EnumMode = Mode.Preview;
                // Earlier preview files are deleted before the new mail is loaded in Preview mode,
                // so the temp folders hold only the current preview.
                ClearTempFiles();
                Mail MailObj = m_IReader.GetMail(objGetParams, MailIdObj);
                SysMailPreviewTabControl MailPreviewTabControlObj =
                    (SysMailPreviewTabControl)ViewDict[Common.Strings.ViewNames._MailViewUserControl];
                // Hands the mail to the tab control for display. ClearUserControls and
                // ClearUserControl pass null through the same call to blank it.
                MailPreviewTabControlObj.SetObjectToView(MailObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_eGetMailObject", ex);
            }
        }

        /// <summary>
        /// This method clears the preview files from the file system
        /// </summary>
        private static void ClearTempFiles()
        {
            // Deletes only the files directly inside each folder, since Directory.GetFiles without
            // a search option does not descend; subfolders and their contents stay.
            try
            {
                //Clear files from temp folder
                if (Directory.Exists(UserInput.TempFolderPath))
                {
                    // A missing folder is skipped by the Exists check, so a run without a temp
                    // folder is not an error.
                    string[] FilePaths = Directory.GetFiles(UserInput.TempFolderPath);
                    for (int iterator = 0; iterator < FilePaths.Length; iterator++)
                    {
                        try
                        {
                            // Files that are still locked, for example by an open preview, are
                            // skipped silently. They are retried on the next clear.
                            File.Delete(FilePaths[iterator]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Common.Strings.AppDirPath is the destination path Scan passes to readers, so
                // files a reader wrote there are deleted too whenever a mail is previewed or an
                // uncached folder is opened.
                if (Directory.Exists(Common.Strings.AppDirPath))
                {
                    string[] FilePaths = Directory.GetFiles(Common.Strings.AppDirPath);
                    for (int iterator = 0; iterator < FilePaths.Length; iterator++)
                    {
                        try
                        {
                            // Locked files in the app folder are skipped the same way as in the
                            // temp folder.
                            File.Delete(FilePaths[iterator]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "ClearTempFiles", e);
            }
        }

        /// <summary>
        /// This method fetches file node and class name of reader + file path of the dll.
        /// </summary>
        /// <param name="p_FactoryClassName"></param>
        /// <param name="p_DllName"></param>
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName)
        {
            // Both outputs start empty, so a missing file, an empty decryption result, no matching
            // entry or an exception all leave the caller with empty strings.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            try
            {
                // Without the file the method returns the empty outputs and logs nothing.
                if (File.Exists(UserInput.ReaderXmlFilePath))
                {                    
                    //Decrypt the xml file contents before reading
                    FileProtection FileProtectionObj = new FileProtection();
                    // The reader list is stored encrypted and turned into an XML string in memory;
                    // an empty or null result skips parsing.
                    string readerXML = FileProtectionObj.DecryptXMLFile(UserInput.ReaderXmlFilePath);

                    if (!string.IsNullOrEmpty(readerXML))
                    {
                        XmlDocument rdrXmlDoc = new XmlDocument();
                        // External entities are not resolved, so the decrypted XML cannot make the
                        // parser fetch other resources.
                        rdrXmlDoc.XmlResolver = null;
                        rdrXmlDoc.LoadXml(readerXML);
                        // GetElementsByTagName returns matching elements anywhere in the document,
                        // in document order, so nesting does not change which entry is tried
                        // first.
                        XmlNodeList xmlNodes = rdrXmlDoc.GetElementsByTagName(UserInput.ReaderXMLTagName);
                        if (xmlNodes != null && xmlNodes.Count > 0)
                        {
                            foreach (XmlNode readerNode in xmlNodes)
                            {
                                // The first entry whose Name attribute matches the configured
                                // reader name, ignoring case, wins. Entries missing any of the
                                // three attributes are ignored.
                                if (readerNode != null
                                     && readerNode.Name.ToLower() == UserInput.ReaderXMLTagName.ToLower()
                                     && readerNode.Attributes[UserInput.RdrWriXMlAttributes.Name] != null
                                     && readerNode.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null
                                     && readerNode.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null
                                     && readerNode.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == UserInput.ReaderName.ToLower())
                                {
                                    // Only the first matching entry is used; later entries with
                                    // the same Name are ignored because of the break.
                                    p_FactoryClassName = readerNode.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                    p_DllName = readerNode.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                    break;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", e);
            }
        }


        /// <summary>
        /// This method fetches file node and class name of writer + file path of the dll.
        /// </summary>
        /// <param name="p_WriterName"></param>
        /// <param name="p_FactoryClassName"></param>
        /// <param name="p_DllName"></param>
        private static void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            // Same contract as the reader lookup: both outputs stay empty unless a matching writer
            // entry is found.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            try
            {
                if (File.Exists(UserInput.WriterXmlFilePath))
                {
                    //Decrypt the xml file contents before reading
                    FileProtection FileProtectionObj = new FileProtection();
                    // Writer entries sit in their own encrypted file, separate from the reader
                    // list.
                    string writerXML = FileProtectionObj.DecryptXMLFile(UserInput.WriterXmlFilePath);

                    if (!string.IsNullOrEmpty(writerXML))
                    {
                        XmlDocument writerXmlDoc = new XmlDocument();
                        // External resources are not resolved here either, matching the reader
                        // lookup.
                        writerXmlDoc.XmlResolver = null;
                        writerXmlDoc.LoadXml(writerXML);
                        // An empty node list just runs the loop zero times and leaves the outputs
                        // empty.
                        XmlNodeList xmlNodes = writerXmlDoc.GetElementsByTagName(UserInput.WriterXMLTagName);
                        {
                            foreach (XmlNode writerNode in xmlNodes)
                            {
                                // Writer lookup works the same way, keyed by the writer name that
                                // the export request passes in.
                                if (writerNode != null
                                    && writerNode.Name.ToLower() == UserInput.WriterXMLTagName.ToLower()
                                    && writerNode.Attributes[UserInput.RdrWriXMlAttributes.Name] != null
                                    && writerNode.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null
                                    && writerNode.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null
                                    && writerNode.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == p_WriterName.ToLower())
                                {
                                    // The first writer entry whose Name matches p_WriterName
                                    // without regard to case supplies the class and DLL names.
                                    p_FactoryClassName = writerNode.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                    p_DllName = writerNode.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                    break;
                                }

                            }                        
                        }
                    }
                
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", e);
            }
        }

        /// <summary>
        /// Called once per reader, right after Scan creates it. Subscribing the same reader twice
        /// would make every handler run twice per event and add each grid row twice.
        /// </summary>
        private static void RegisterReaderEvents(IReader2 p_IReaderObj)
        {
            try
            {
                // Mailbox, folder, completion and percentage events build the tree and the
                // progress display; the six item events fill the grids or feed an export.
                p_IReaderObj.eGetMailbox += new MailboxFound(p_IReaderObj_eGetMailbox);
                p_IReaderObj.eFolderItemsCompletion += new FolderItemsCompletion(p_IReaderObj_eFolderItemsCompletion);
                p_IReaderObj.eGetFolder += new FolderFound(p_IReaderObj_eGetFolder);
                p_IReaderObj.eGetPercentage += new UpdatePercentage(p_IReaderObj_eGetPercentage);
                p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
                p_IReaderObj.eventCalendarFound += new TORTEZA.Reader.Reader2.CalendarFound(p_IReaderObj_eventCalendarFound);
                p_IReaderObj.eventContactFound += new TORTEZA.Reader.Reader2.ContactFound(p_IReaderObj_eventContactFound);
                p_IReaderObj.eventTaskFound += new TORTEZA.Reader.Reader2.TaskFound(p_IReaderObj_eventTaskFound);
                p_IReaderObj.eventNoteFound += new TORTEZA.Reader.Reader2.NoteFound(p_IReaderObj_eventNoteFound);
                p_IReaderObj.eventJournalFound += new TORTEZA.Reader.Reader2.JournalFound(p_IReaderObj_eventJournalFound);
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "RegisterReaderEvents", e);
            }
        }


        private static void p_IReaderObj_eventJournalFound(JournalItem p_objJournal)
        {
            try
            {
                // Every dictionary lookup in this handler uses this reader id, read from the
                // item's own id chain rather than from the current tree selection.
                string p_ReaderID = p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;              
                // While ExportFlag is set, found items are written out instead of listed. Setting
                // m_ExpStopFlag makes every later item be ignored.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }
                    Folder p_FoldObj = null;
                    CreateParams createParamObj = new CreateParams();
                    // The item itself is the payload; the other CreateParams fields tell the
                    // writer where to put it and what to call it.
                    createParamObj.objGenericMsgItem = p_objJournal;
                    createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                    // SINGLE_FILE gives every item the same base name. Otherwise a subject such as
                    // "Q1: plan" becomes "Q1_ plan", and an empty subject becomes
                    // "no_Subject_Journal".
                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(p_objJournal.Subject))
                        {
                            createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Journal";
                        }
                        else
                        {
                            createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_objJournal.Subject);
                        }
                    }

                    // Event-driven exports use the folder saved by Export, not a per-call
                    // parameter.
                    createParamObj.DestinationFolderPath = m_DestFolderPath;

                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    // The file path, together with the folder id, lets the form find the folder's
                    // node among several open files. A removed reader makes this lookup throw and
                    // the item is skipped.
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        // The writer needs the tree's Folder object, which must be read on the UI
                        // thread. When already on the UI thread, p_FoldObj stays null.
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_objJournal.Journal_ID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // Each found item is written as soon as it arrives, so items reach the writer
                    // in the order the reader raises them.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    // The counter text is passed to the form directly, without Invoke, unlike the
                    // folder lookup above.
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));


                }
                else
                {
                    // Builds the readerGuid_mailboxId_folderId key that selects this folder's
                    // table in the reader's map.
                    string p_UniqueFolderID = ViewManager.GetUniqueFolderID(p_objJournal.Journal_ID.m_objFolderID);
                    DataTable dt = null;
               
                    // The first item for a reader creates that reader's folder dictionary and puts
                    // this item's row into a new table. Later items take the else branch. The same
                    // pattern is repeated for every item type.
                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {

                        // The new table has the journal grid's column layout; the row values below
                        // must follow that column order.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._JournalsViewUserControl);



                        //Add the item row
                        if (p_objJournal.Attachments != null && p_objJournal.Attachments.Count > 0)
                        {
                            // Rows.Add throws ArgumentException when given more values than the
                            // table has columns, so a layout change in UserInput needs matching
                            // edits here and in the else branch. The attachment icon is used only
                            // when the item has at least one attachment.
                            dt.Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        "",
                                        p_objJournal.Subject,
                                        Convert.ToString(p_objJournal.Start),
                                        Convert.ToString(p_objJournal.Duration),
                                        "",
                                        p_objJournal.Categories,
                                        p_objJournal.Journal_ID);

                        }
                        else
                        {
                            dt.Rows.Add(false,
                                        null,
                                        "",
                                        p_objJournal.Subject,
                                        Convert.ToString(p_objJournal.Start),
                                        Convert.ToString(p_objJournal.Duration),
                                        "",
                                        p_objJournal.Categories,
                                        p_objJournal.Journal_ID);
                        }
                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // A fresh folder map for this reader; storing it in the static field is
                        // what makes it available to the Add into m_ReaderId_Dict that follows.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // In a progressive scan the grid shows rows as they arrive. Otherwise the
                        // table is only shown when the folder is opened through GetFolderItems.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            // Progressive scans show the first folder's table as soon as its first
                            // row exists.
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl ObjectJournalView = 
                               (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[Common.Strings.ViewNames._JournalsViewUserControl];
                            // The grid is cleared first, then bound to the new table, then redrawn
                            // once.
                            ObjectJournalView.ClearJournalsViewUserCtrl();
                            ObjectJournalView.AssignDataTable(dt);
                            ObjectJournalView.UpdateJournalsViewUserCtrl();
                        }
                    }

                    else
                    {
                        // Fetched before the folder check because both the new-folder binding and
                        // the periodic refresh below use it.
                        GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl ObjectJournalView =
                               (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[Common.Strings.ViewNames._JournalsViewUserControl];
                        // A known reader but a new folder: a table is created without a row, and
                        // the row is added below through the same two lookups as for every later
                        // item.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._JournalsViewUserControl);

                            // Registering the empty table first lets the row add below use one
                            // code path for new and existing folders.
                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                // In a progressive scan the grid switches to each newly started
                                // folder, so it tracks the folder the reader most recently began;
                                // the redraw waits for the 20-row check.
                                ObjectJournalView.ClearJournalsViewUserCtrl();
                                ObjectJournalView.AssignDataTable(dt);
                            }
                        }
                        //Add the item row
                        if (p_objJournal.Attachments != null && p_objJournal.Attachments.Count > 0)
                        {
                            // Appends to the cached table; if the grid is bound to this table, the
                            // row becomes visible at the next update call.
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        "",
                                        p_objJournal.Subject,
                                        Convert.ToString(p_objJournal.Start),
                                        Convert.ToString(p_objJournal.Duration),
                                        "",
                                        p_objJournal.Categories,
                                        p_objJournal.Journal_ID);

                        }
                        else
                        {
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        null,
                                        "",
                                        p_objJournal.Subject,
                                        Convert.ToString(p_objJournal.Start),
                                        Convert.ToString(p_objJournal.Duration),
                                        "",
                                        p_objJournal.Categories,
                                        p_objJournal.Journal_ID);

                        }   //Add rows for subsequent journals

                        // During a progressive scan the grid is refreshed only once every 20 rows,
                        // to limit redraws. Rows past the last multiple of 20 show up at the next
                        // full update.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjectJournalView.UpdateJournalsViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception ex)
            { 
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", ex);
            }
        }

        private static void p_IReaderObj_eventNoteFound(NoteItem p_objNote)
        {
            try
            {
                // Same export-or-list pattern as the journal handler; only the fields, the row
                // shape and the placeholder name differ.
                string p_ReaderID = p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    Folder p_FoldObj = null;
                    CreateParams createParamObj = new CreateParams();
                    createParamObj.objGenericMsgItem = p_objNote;
                    // This is the same folder ClearTempFiles empties.
                    createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        // Note file names use the subject; an empty subject becomes
                        // "no_Subject_Note", and "a/b" becomes "a_b".
                        if (string.IsNullOrEmpty(p_objNote.Subject))
                        {
                            createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Note";
                        }
                        else
                        {
                            createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_objNote.Subject);
                        }
                    }

                    // Destination folder comes from the last Export call.
                    createParamObj.DestinationFolderPath = m_DestFolderPath;

                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    // The folder object is fetched through Invoke only when called off the UI
                    // thread; on the UI thread the writer gets a null folder.
                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_objNote.Note_ID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // Writes the note through the writer created by the current Export call.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                }
                else
                {
                    // Notes are grouped under the same reader-and-folder key scheme as every other
                    // item type.
                    string p_UniqueFolderID = ViewManager.GetUniqueFolderID(p_objNote.Note_ID.m_objFolderID);
                    DataTable dt = null;

                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {

                        // The notes table has fewer columns: the row below carries five values and
                        // no attachment column.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._NotesViewUserControl);

                        //Add the item row
                        dt.Rows.Add(false,
                                    p_objNote.Subject,
                                    Convert.ToString(p_objNote.CreationTime),
                                    p_objNote.Categories,
                                    p_objNote.Note_ID);

                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // As in the other handlers, this map becomes the reader's entry in
                        // m_ReaderId_Dict.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // Only progressive scans bind and draw the first notes table immediately;
                        // otherwise GetFolderItems binds it when the folder is opened.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            // The notes grid is cleared, given the new table and redrawn, in that
                            // order.
                            GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl ObjectNotesView =
                               (GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl)ViewDict[Common.Strings.ViewNames._NotesViewUserControl];
                            ObjectNotesView.ClearNotesViewUserCtrl();
                            ObjectNotesView.AssignDataTable(dt);
                            ObjectNotesView.UpdateNotesViewUserCtrl();
                        }
                    }

                    else
                    {
                        // Fetched up front because it serves both the new-folder branch and the
                        // periodic refresh.
                        GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl ObjectNotesView =
                              (GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl)ViewDict[Common.Strings.ViewNames._NotesViewUserControl];
                        // A new notes folder for a reader already seen gets an empty table; its
                        // row is added just below.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._NotesViewUserControl);

                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            // Progressive scans switch the grid to the new folder's table without
                            // redrawing; the redraw waits for the 20-row check.
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                ObjectNotesView.ClearNotesViewUserCtrl();
                                ObjectNotesView.AssignDataTable(dt);
                            }
                        }
                        //Add the item row
                        m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                    p_objNote.Subject,
                                    Convert.ToString(p_objNote.CreationTime),
                                    p_objNote.Categories,
                                    p_objNote.Note_ID);
                        // Rows are counted after each add, so the refresh fires at 20, 40, 60 and
                        // so on; a folder that ends at 19 rows is not redrawn here.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjectNotesView.UpdateNotesViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", ex);
            }
        }

        private static void p_IReaderObj_eventTaskFound(TaskItem p_objTask)
        {
            try
            {
                // Task handling repeats the journal pattern with task fields and columns.
                string p_ReaderID = p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }
                    Folder p_FoldObj = null;
                    // The task item is the payload handed to the writer.
                    CreateParams createParamObj = new CreateParams();
                    createParamObj.objGenericMsgItem = p_objTask;
                    createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        // Empty task subjects export as "no_Subject_Task"; other subjects have
                        // invalid file-name characters replaced.
                        if (string.IsNullOrEmpty(p_objTask.Subject))
                        {
                            createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Task";
                        }
                        else
                        {
                            createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_objTask.Subject);
                        }
                    }

                    createParamObj.DestinationFolderPath = m_DestFolderPath;

                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    // Throws KeyNotFoundException if the reader was removed during the export; the
                    // catch logs and the item is skipped.
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_objTask.Task_ID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // AddItem receives the tree's folder along with the item; it is null when no
                    // Invoke was needed.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                }
                else
                {
                    // Task rows are filed under the readerGuid_mailboxId_folderId key of the
                    // task's folder.
                    string p_UniqueFolderID = ViewManager.GetUniqueFolderID(p_objTask.Task_ID.m_objFolderID);
                    DataTable dt = null;

                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {

                        // Task rows carry nine values, in the task grid's column order.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._TasksViewUserControl);



                        //Add the item row
                        if (p_objTask.Attachments != null && p_objTask.Attachments.Count > 0)
                        {
                            // Status and the due date text are taken from the task; the empty
                            // strings fill positions that get no value from it.
                            dt.Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_objTask.Subject,
                                        p_objTask.Status,
                                        Convert.ToString(p_objTask.DueDate),
                                        "",
                                        p_objTask.Categories,
                                        "",
                                        p_objTask.Task_ID);

                        }
                        else
                        {
                            dt.Rows.Add(false,
                                        null,
                                        p_objTask.Subject,
                                        p_objTask.Status,
                                        Convert.ToString(p_objTask.DueDate),
                                        "",
                                        p_objTask.Categories,
                                        "",
                                        p_objTask.Task_ID);
                        }
                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // Creates the reader's folder map on its first listed task.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // Only progressive scans display this table now; otherwise GetFolderItems
                        // binds it when the folder is opened.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl ObjtasksView =
                              (GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl)ViewDict[Common.Strings.ViewNames._TasksViewUserControl];
                            ObjtasksView.ClearTasksViewUserCtrl();
                            ObjtasksView.AssignDataTable(dt);
                            ObjtasksView.UpdateTasksViewUserCtrl();
                        }
                    }

                    else
                    {
                        GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl ObjtasksView =
                              (GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl)ViewDict[Common.Strings.ViewNames._TasksViewUserControl];
                        // New folder for an existing reader: its table is registered before any
                        // row goes into it.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._TasksViewUserControl);

                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                ObjtasksView.ClearTasksViewUserCtrl();
                                ObjtasksView.AssignDataTable(dt);
                            }
                        }
                        //Add the item row
                        if (p_objTask.Attachments != null && p_objTask.Attachments.Count > 0)
                        {
                            // The row goes into the folder's cached table whether or not the grid
                            // currently shows it.
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_objTask.Subject,
                                        p_objTask.Status,
                                        Convert.ToString(p_objTask.DueDate),
                                        "",
                                        p_objTask.Categories,
                                        "",
                                        p_objTask.Task_ID);

                        }
                        else
                        {
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        null,
                                        p_objTask.Subject,
                                        p_objTask.Status,
                                        Convert.ToString(p_objTask.DueDate),
                                        "",
                                        p_objTask.Categories,
                                        "",
                                        p_objTask.Task_ID);

                        }   //Add rows for subsequent tasks

                        // Refreshes the task grid when the folder's row count reaches a multiple
                        // of 20.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjtasksView.UpdateTasksViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception ex)
            { 
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", ex);
            }
        }

        private static void p_IReaderObj_eventContactFound(ContactItem p_objContact)
        {
            try
            {
                // Contacts use the same flow, with FileAs taking the place the subject holds for
                // other items.
                string p_ReaderID = p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }
                    Folder p_FoldObj = null;
                    CreateParams createParamObj = new CreateParams();
                    createParamObj.objGenericMsgItem = p_objContact;
                    createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        // A contact's export name is its FileAs text; when empty,
                        // "no_FileAs_Contact" is used.
                        if (string.IsNullOrEmpty(p_objContact.FileAs))
                        {
                            createParamObj.DestinationFileNameWithoutExtension = "no_FileAs_Contact";
                        }
                        else
                        {
                            createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_objContact.FileAs);
                        }
                    }

                    createParamObj.DestinationFolderPath = m_DestFolderPath;

                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    // As elsewhere, the folder lookup runs on the UI thread through Invoke, which
                    // blocks until the form returns the folder.
                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_objContact.Contact_ID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // Sends the contact and its parameters to the current writer.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                }
                else
                {
                    // Contact rows are grouped by the folder key built from the contact's folder
                    // id.
                    string p_UniqueFolderID = ViewManager.GetUniqueFolderID(p_objContact.Contact_ID.m_objFolderID);
                    DataTable dt = null;

                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {

                        // Contact tables are the widest: twelve values per row, ending with the
                        // contact id.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._ContactsViewUserControl);



                        //Add the item row
                        if (p_objContact.Attachments != null && p_objContact.Attachments.Count > 0)
                        {
                            // Phone, fax and journal fields are copied as the reader supplies
                            // them, without conversion.
                            dt.Rows.Add(false,
                                    RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                    p_objContact.FullName,
                                    p_objContact.CompanyName,
                                    p_objContact.FileAs,
                                    p_objContact.BusinessTelephoneNumber,
                                    p_objContact.BusinessFaxNumber,
                                    p_objContact.HomeTelephoneNumber,
                                    p_objContact.MobileTelephoneNumber,
                                    p_objContact.Journal,
                                    p_objContact.Categories,
                                    p_objContact.Contact_ID);

                        }
                        else
                        {
                            dt.Rows.Add(false,
                                        null,
                                        p_objContact.FullName,
                                        p_objContact.CompanyName,
                                        p_objContact.FileAs,
                                        p_objContact.BusinessTelephoneNumber,
                                        p_objContact.BusinessFaxNumber,
                                        p_objContact.HomeTelephoneNumber,
                                        p_objContact.MobileTelephoneNumber,
                                        p_objContact.Journal,
                                        p_objContact.Categories,
                                        p_objContact.Contact_ID);
                        }
                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // First contact of a reader: the folder map is created holding this
                        // folder's table.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // Progressive scans bind and draw the first contacts folder right away.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl ObjectContactsView =
                                 (GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl)ViewDict[Common.Strings.ViewNames._ContactsViewUserControl];
                            ObjectContactsView.ClearContactsViewUserCtrl();
                            ObjectContactsView.AssignDataTable(dt);
                            ObjectContactsView.UpdateContactsViewUserCtrl();
                        }
                    }

                    else
                    {
                        GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl ObjectContactsView =
                                 (GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl)ViewDict[Common.Strings.ViewNames._ContactsViewUserControl];
                        // A second contacts folder in the same reader gets its own table under its
                        // own key.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._ContactsViewUserControl);

                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                ObjectContactsView.ClearContactsViewUserCtrl();
                                ObjectContactsView.AssignDataTable(dt);
                            }
                        }
                        //Add the item row
                        if (p_objContact.Attachments != null && p_objContact.Attachments.Count > 0)
                        {
                            // The row goes into the table found by reader and folder key, whether
                            // or not the grid currently shows it.
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                    RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                    p_objContact.FullName,
                                    p_objContact.CompanyName,
                                    p_objContact.FileAs,
                                    p_objContact.BusinessTelephoneNumber,
                                    p_objContact.BusinessFaxNumber,
                                    p_objContact.HomeTelephoneNumber,
                                    p_objContact.MobileTelephoneNumber,
                                    p_objContact.Journal,
                                    p_objContact.Categories,
                                    p_objContact.Contact_ID);

                        }
                        else
                        {
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                    null,
                                    p_objContact.FullName,
                                    p_objContact.CompanyName,
                                    p_objContact.FileAs,
                                    p_objContact.BusinessTelephoneNumber,
                                    p_objContact.BusinessFaxNumber,
                                    p_objContact.HomeTelephoneNumber,
                                    p_objContact.MobileTelephoneNumber,
                                    p_objContact.Journal,
                                    p_objContact.Categories,
                                    p_objContact.Contact_ID);

                        }   //Add rows for subsequent conatcts

                        // Same every-20-rows refresh as the other handlers.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjectContactsView.UpdateContactsViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", ex);
            }
        }

        private static void p_IReaderObj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            try
            {
                // Appointments follow the same pattern, keyed by the appointment id's reader id.
                string p_ReaderID = p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }
                    Folder p_FoldObj = null;
                    CreateParams createParamObj = new CreateParams();
                    createParamObj.objGenericMsgItem = p_objAppointment;
                    createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        // Empty appointment subjects export as "no_Subject_Calendar"; others have
                        // invalid characters replaced.
                        if (string.IsNullOrEmpty(p_objAppointment.Subject))
                        {
                            createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Calendar";
                        }
                        else
                        {
                            createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_objAppointment.Subject);
                        }
                    }

                    createParamObj.DestinationFolderPath = m_DestFolderPath;

                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_objAppointment.Appointment_ID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // Written with the folder found in the tree, or with null when no Invoke was
                    // needed.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                }
                else
                {
                    string p_UniqueFolderID = ViewManager.GetUniqueFolderID(p_objAppointment.Appointment_ID.m_objFolderID);
                    DataTable dt = null;

                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {

                        // Calendar rows hold subject, location, start and end as text, plus
                        // categories and the appointment id.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._CalendarsViewUserControl);



                        //Add the item row
                        if (p_objAppointment.Attachments != null && p_objAppointment.Attachments.Count > 0)
                        {
                            // Start and End pass through Convert.ToString, so their text follows
                            // the current culture's date format.
                            dt.Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_objAppointment.Subject,
                                        p_objAppointment.Location,
                                        Convert.ToString(p_objAppointment.Start),
                                        Convert.ToString(p_objAppointment.End),
                                        "",
                                        p_objAppointment.Categories,
                                        p_objAppointment.Appointment_ID);

                        }
                        else
                        {
                            dt.Rows.Add(false,
                                        null,
                                        p_objAppointment.Subject,
                                        p_objAppointment.Location,
                                        Convert.ToString(p_objAppointment.Start),
                                        Convert.ToString(p_objAppointment.End),
                                        "",
                                        p_objAppointment.Categories,
                                        p_objAppointment.Appointment_ID);
                        }
                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // Initial folder map for the reader, holding this calendar folder's table.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // Progressive scans show the table immediately; otherwise it waits until
                        // GetFolderItems opens the folder.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl ObjectCalendarsView =
                                 (GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl)ViewDict[Common.Strings.ViewNames._CalendarsViewUserControl];
                            ObjectCalendarsView.ClearCalendarViewUserCtrl();
                            ObjectCalendarsView.AssignDataTable(dt);
                            ObjectCalendarsView.UpdateCalendarsViewUserCtrl();
                        }
                    }

                    else
                    {
                        GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl ObjectCalendarsView =
                                 (GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl)ViewDict[Common.Strings.ViewNames._CalendarsViewUserControl];
                        // New calendar folder under a known reader: its empty table is registered
                        // first.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._CalendarsViewUserControl);

                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                ObjectCalendarsView.ClearCalendarViewUserCtrl();
                                ObjectCalendarsView.AssignDataTable(dt);
                            }
                        }
                        //Add the item row
                        if (p_objAppointment.Attachments != null && p_objAppointment.Attachments.Count > 0)
                        {
                            // Appends the appointment row to the folder's cached table.
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_objAppointment.Subject,
                                        p_objAppointment.Location,
                                        Convert.ToString(p_objAppointment.Start),
                                        Convert.ToString(p_objAppointment.End),
                                        "",
                                        p_objAppointment.Categories,
                                        p_objAppointment.Appointment_ID);

                        }
                        else
                        {
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        null,
                                        p_objAppointment.Subject,
                                        p_objAppointment.Location,
                                        Convert.ToString(p_objAppointment.Start),
                                        Convert.ToString(p_objAppointment.End),
                                        "",
                                        p_objAppointment.Categories,
                                        p_objAppointment.Appointment_ID);

                        }   //Add rows for subsequent appointments

                        // Refresh every 20 appointments during a progressive scan.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjectCalendarsView.UpdateCalendarsViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", ex);
            }
        }

        /// <summary>
        /// Once a mail have been retrieved the scanner triggers this event informing the participants
        /// Appends the DataTable stored within Dictionary or modifies the value if key does not exists
        /// </summary>
        /// <param name="p_obj"></param>
        private static void p_IReaderObj_eGetMail(object p_obj)
        {
            string p_UniqueFolderID = string.Empty;
            DataTable dt = null;
            try
            {
                // The mail event passes object, so the item is cast; a non-Mail argument throws
                // and is logged.
                Mail p_MailObj = (Mail)p_obj;
                // Items without an EML file on disk are converted first, so the EML export path
                // below always has a source file to copy.
                if (!File.Exists(p_MailObj.m_strEMLFilePath))
                {
                    // convertEmailItemToEml takes the mail by ref, so p_MailObj may refer to a
                    // different object after this call, and everything below reads from the
                    // result.
                    TORTEZA.MessagingHelper.MailManipulator MailManipulatorObj = new TORTEZA.MessagingHelper.MailManipulator();
                    MailManipulatorObj.convertEmailItemToEml(ref p_MailObj, p_MailObj.m_strEMLFilePath, UserInput.TempFolderPath);
                }

                // The reader id is read after conversion, from the possibly replaced mail object.
                string p_ReaderID = p_MailObj.m_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }
                    // EML export bypasses the writer entirely and copies the EML file into the
                    // destination folder. The item counter still advances even if the copy failed.
                    if (m_ExportType == Common.ExportType.EML)
                    {
                        // Declared before the inner try; any failure inside it is logged by the
                        // inner catch, and the mail is not sent to the writer.
                        string m_OutlookFileName;
                        string m_OutlookFullName;
                        string outlookFileName;
                        int i;
                        try
                        {
                            // The name comes from the chosen naming convention, then invalid
                            // characters become underscores and it is cut to 250 characters.
                            m_OutlookFileName = GetFileNameFromNamingConvention(m_NamingConv, p_MailObj);
                            m_OutlookFileName = RemoveInvalidCharsFromFileName(m_OutlookFileName);
                            // Joined with a plain backslash. For example, folder D:\out and name
                            // Hi give D:\out\Hi, and the first candidate is D:\out\Hi.eml.
                            m_OutlookFullName = m_DestFolderPath + '\\' + m_OutlookFileName;
                            outlookFileName = m_OutlookFullName + ".eml";
                            i = 1;

                            // Name collisions get a numeric suffix. With "a.eml" already present
                            // the copy becomes "a(1).eml", then "a(2).eml", and so on.
                            while (File.Exists(outlookFileName))
                            {
                                // The suffix counter starts at 1 for every mail, so each collision
                                // search probes from (1) upward.
                                outlookFileName = m_OutlookFullName + "(" + Convert.ToString(i++) + ").eml";
                            }
                            // File.Copy without overwrite throws if the target appears between the
                            // Exists check and the copy; the inner catch then logs it.
                            File.Copy(p_MailObj.m_strEMLFilePath, outlookFileName);
                        }
                        catch (Exception ex)
                        {
                            LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMail", ex);
                        }
                        ExpItmCnt++;
                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                        return;

                    }
                    // Non-EML exports go through the writer, with the tree folder fetched below.
                    Folder p_FoldObj = null;
                    CreateParams createParamObj = new CreateParams();
                    createParamObj.objGenericMsgItem = p_MailObj;
                    // SINGLE_FILE reuses one name for every mail; otherwise the naming convention
                    // builds a name per mail.
                    if (m_ExportType == Common.ExportType.SINGLE_FILE)
                    {
                        createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                    }
                    else
                    {
                        createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(m_NamingConv, p_MailObj));
                    }
                    createParamObj.DestinationFolderPath = m_DestFolderPath;                    
                    IReader2 m_IReaderObj = m_ReaderId_ReaderObj[p_ReaderID];
                    string p_FilePath = m_ReaderId_FilePath[p_ReaderID];

                    // Invoke runs the folder lookup on the UI thread and blocks this thread until
                    // the form returns it.
                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        p_FoldObj = (Folder)OutlookStyleUIObj.Invoke((m_GetFolderFromTreeView)OutlookStyleUIObj.GetFolderFromTreeView,
                                                                       p_MailObj.m_objMailID.m_objFolderID,
                                                                       p_FilePath);
                    }
                    // Sends the mail and its destination settings to the writer.
                    m_IWriterObj.AddItem(p_FoldObj, createParamObj);
                    ExpItmCnt++;
                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));

                }
                else
                {
                    // Mail rows are filed under the same reader and folder key scheme as the other
                    // types.
                    p_UniqueFolderID = GetUniqueFolderID(p_MailObj.m_objMailID.m_objFolderID);

                    dt = null;

                    if (!m_ReaderId_Dict.ContainsKey(p_ReaderID))
                    {
                        // The mail grid's table; each row has nine values ending in the mail id.
                        dt = UserInput.GetDataTable(Common.Strings.ViewNames._MailsViewUserControl);



                        //Add the item row
                        if (p_MailObj.Attachments != null && p_MailObj.Attachments.Count > 0)
                        {
                            // SentOn, ReceivedDateTime and Size are stored as strings through
                            // Convert.ToString.
                            dt.Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_MailObj.SenderEmailAddress,
                                        p_MailObj.Subject,
                                        p_MailObj.To,
                                        Convert.ToString(p_MailObj.SentOn),
                                        Convert.ToString(p_MailObj.ReceivedDateTime),
                                        Convert.ToString(p_MailObj.Size),
                                        p_MailObj.m_objMail_ID);

                        }
                        else
                        {
                            dt.Rows.Add(false,
                                        null,
                                        p_MailObj.SenderEmailAddress,
                                        p_MailObj.Subject,
                                        p_MailObj.To,
                                        Convert.ToString(p_MailObj.SentOn),
                                        Convert.ToString(p_MailObj.ReceivedDateTime),
                                        Convert.ToString(p_MailObj.Size),
                                        p_MailObj.m_objMail_ID);
                        }
                        //Add dictionary for first time

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        // First listed mail of this reader creates its folder map.
                        m_FoldId_Dt_Dict.Add(p_UniqueFolderID, dt);

                        //Add dictionary for first time

                        m_ReaderId_Dict.Add(p_ReaderID, m_FoldId_Dt_Dict);

                        // Progressive scans show the first mail folder's table straight away.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl ObjMailsViewObj =
                                (GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl)ViewDict[Common.Strings.ViewNames._MailsViewUserControl];
                            ObjMailsViewObj.ClearMailsViewUserCtrl();
                            ObjMailsViewObj.AssignDataTable(dt);
                            ObjMailsViewObj.UpdateMailsViewUserCtrl();
                        }
                    }

                    else
                    {
                        GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl ObjectMailsView =
                                (GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl)ViewDict[Common.Strings.ViewNames._MailsViewUserControl];
                        // New mail folder of a known reader: its table is registered empty, then
                        // the row is added below.
                        if (!m_ReaderId_Dict[p_ReaderID].ContainsKey(p_UniqueFolderID))
                        {
                            dt = UserInput.GetDataTable(Common.Strings.ViewNames._MailsViewUserControl);

                            m_ReaderId_Dict[p_ReaderID].Add(p_UniqueFolderID, dt);
                            if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive)
                            {
                                ObjectMailsView.ClearMailsViewUserCtrl();
                                ObjectMailsView.AssignDataTable(dt);

                            }
                        }
                        //Add the item row
                        if (p_MailObj.Attachments != null && p_MailObj.Attachments.Count > 0)
                        {
                            // The attachment icon column gets the resource image only when the
                            // mail has attachments, otherwise null.
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment,
                                        p_MailObj.SenderEmailAddress,
                                        p_MailObj.Subject,
                                        p_MailObj.To,
                                        Convert.ToString(p_MailObj.SentOn),
                                        Convert.ToString(p_MailObj.ReceivedDateTime),
                                        Convert.ToString(p_MailObj.Size),
                                        p_MailObj.m_objMail_ID);

                        }
                        else
                        {
                            m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Add(false,
                                        null,
                                        p_MailObj.SenderEmailAddress,
                                        p_MailObj.Subject,
                                        p_MailObj.To,
                                        Convert.ToString(p_MailObj.SentOn),
                                        Convert.ToString(p_MailObj.ReceivedDateTime),
                                        Convert.ToString(p_MailObj.Size),
                                        p_MailObj.m_objMail_ID);

                        }   //Add rows for subsequent Mails

                        // Mail grid refresh every 20 rows during a progressive scan.
                        if (m_Readerid_ScanType[p_ReaderID] == ScanType.Progressive && m_ReaderId_Dict[p_ReaderID][p_UniqueFolderID].Rows.Count % 20 == 0)
                        {
                            ObjectMailsView.UpdateMailsViewUserCtrl();
                        }
                    }

                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMail", e);
            }
        }

        /// <summary>
        /// This method will remove the invalid char from the file name.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static string RemoveInvalidCharsFromFileName(string filename)
        {
            // Used for every exported file name built from item text. The loop below runs once per
            // invalid character.
            string correctName = filename;
            // On Windows this set includes the path separators, colon, asterisk, question mark,
            // double quote, angle brackets, pipe and control characters, so the result cannot add
            // directory levels.
            char[] invalidchar = Path.GetInvalidFileNameChars();
            foreach (char c in invalidchar)
            {
                // Every character that Windows forbids in file names becomes an underscore. For
                // example, "Re: a/b" becomes "Re_ a_b".
                correctName = correctName.Replace(c, '_');                
            }
            // The name is capped at 250 characters so that the later extension and any "(n)"
            // suffix stay near the usual path limits. A null argument throws at the Replace call
            // above.
            if (correctName.Length > 250)
            {
                // A 300-character name keeps its first 250 characters; names of 250 or fewer
                // characters are unchanged.
                correctName = correctName.Substring(0, 250);
            }
			return correctName;
        }

        /// <summary>
        /// This method will update the Percentage status in main form.
        /// </summary>
        /// <param name="p_iPercentatge"></param>
        private static void p_IReaderObj_eGetPercentage(int p_iPercentatge)
        {
            // Turns reader percentage callbacks into progress bar updates on the form.
            try
            {
                // Readers can report more than 100, so the value is clamped before it reaches the
                // progress bar.
                if (p_iPercentatge > 100)
                {
                    p_iPercentatge = 100;
                }
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    // BeginInvoke does not block the reader thread on the UI. Progress updates can
                    // be dropped or reordered without harm, since only the latest percentage
                    // matters.
                    OutlookStyleUIObj.BeginInvoke((m_SetProgressDel)OutlookStyleUIObj.SetScanProgress, p_iPercentatge);
                }
                else
                {
                    // When already on the UI thread the form method is called directly.
                    OutlookStyleUIObj.SetScanProgress(p_iPercentatge);
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetPercentage", e);
            }
        }

        /// <summary>
        /// Re-encodes an image in its own format into a byte array. A format missing from the
        /// branch list, such as an in-memory bitmap, saves nothing and yields an empty array; a
        /// null image yields null.
        /// </summary>
        private static byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            try
            {

                if (imageIn != null)
                {
                    MemoryStream ms = new MemoryStream();
                    // Using PNG since (only TIFF and PNG can have multiple page image)
                    if ((imageIn.RawFormat.Equals(ImageFormat.Png)))
                    {
                        imageIn.Save(ms, imageIn.RawFormat);
                    }

                    else if ((imageIn.RawFormat.Equals(ImageFormat.Bmp)))
                    {
                        imageIn.Save(ms, ImageFormat.Bmp);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Emf)))
                    {
                        imageIn.Save(ms, ImageFormat.Emf);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Exif)))
                    {
                        imageIn.Save(ms, ImageFormat.Exif);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Gif)))
                    {
                        imageIn.Save(ms, ImageFormat.Gif);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Icon)))
                    {
                        imageIn.Save(ms, ImageFormat.Icon);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Jpeg)))
                    {
                        imageIn.Save(ms, ImageFormat.Jpeg);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Png)))
                    {
                        imageIn.Save(ms, ImageFormat.Png);
                    }
                    else if ((imageIn.RawFormat.Equals(ImageFormat.Tiff)))
                    {
                        imageIn.Save(ms, ImageFormat.Tiff);
                    }
                    // ToArray copies the whole stream whatever its position, so no rewind is
                    // needed after Save.
                    return ms.ToArray();
                }
                return null;
            }
            catch (Exception ex)
            {
                // Errors from Save are logged and the method falls through to return null.
                LogObj.LogError(CLASS_NAME, "imageToByteArray", ex);
            }
            return null;
        }
        /// <summary>
        /// This method adds the found mailbox node to the treeview. This Method is Called BY EVENT
        /// </summary>
        /// <param name="p_obj"></param>
        private static void p_IReaderObj_eGetMailbox(object p_obj)
        {
            // Called by the reader for each mailbox found; it adds a Mailbox node under the
            // scanned file.
            try
            {
                // The mailbox object itself becomes the node's folder object.
                Mailbox p_Mailbox = (Mailbox)p_obj;
                
                //path of the mbx file + filename
                Common.NodeInfo objNode = new Common.NodeInfo();
                // Uses the path from the latest Scan call, since the event carries no file path.
                objNode.FilePath = m_SelectedFilePath;
                objNode.Nodetype = Common.NodeType.Mailbox;
                objNode.Fldr = p_Mailbox;
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    // Invoke blocks until the mailbox node is in the tree, so the folder events
                    // that follow can find their parent. When called on the UI thread itself
                    // nothing is added.
                    OutlookStyleUIObj.Invoke((m_AddNodeDel)OutlookStyleUIObj.AddFolderToTreeView, objNode);
                }
                // Clearing the local does not affect the node object already passed to the form.
                objNode = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMailbox", ex);
            }
        }

        /// <summary>
        /// This method will get the folders of the mailboxes and store it in UI.
        /// </summary>
        /// <param name="p_obj"></param>
        private static void p_IReaderObj_eGetFolder(object p_obj)
        {
            try
            {
                // Each folder found becomes a Folder node, tagged with the file path of the latest
                // scan.
                Folder p_FolObj = (Folder)p_obj;

                Common.NodeInfo objNode = new Common.NodeInfo();
                objNode.Fldr = p_FolObj;
                objNode.Nodetype = Common.NodeType.Folder;
                objNode.FilePath = m_SelectedFilePath;

                if (OutlookStyleUIObj.InvokeRequired)
                {
                    // Folders are posted with BeginInvoke while the mailbox node uses a blocking
                    // Invoke. Each folder node is queued after its mailbox node, so a folder is
                    // never added before its parent exists.
                    OutlookStyleUIObj.BeginInvoke((m_AddNodeDel)OutlookStyleUIObj.AddFolderToTreeView, objNode);
                }
                objNode = null;
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", e);
            }
        }

        /// <summary>
        /// This method will take the value of item count of the specific folder and update in the TreeNode.
        /// </summary>
        /// <param name="p_ClsFolderCompletion"></param>
        private static void p_IReaderObj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {
            // Receives a folder's item count from the reader and shows it in the tree.
            try
            {
                // The folder id selects both the tree node and, through its reader id, the file
                // path.
                FolderID p_FolderID = p_ClsFolderCompletion.m_objFolderID;
                if (!ExportFlag)
                {
                    // Count updates are skipped while exporting, because the same reader events
                    // then carry export traffic and must not touch the tree counts.
                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        // The file path lookup runs on this thread before the call is posted, so a
                        // missing reader throws here and is logged instead of failing on the UI
                        // thread.
                        OutlookStyleUIObj.BeginInvoke((SetFolderItemCount)OutlookStyleUIObj.SetFolderItemCount, p_FolderID,
                                                                     m_ReaderId_FilePath[p_FolderID.m_objMailboxId.m_strReaderID],
                                                                     p_ClsFolderCompletion.m_uiFolderItemsCnt);

                    }
                    else
                    {
                        OutlookStyleUIObj.SetFolderItemCount(p_FolderID,
                                                                     m_ReaderId_FilePath[p_FolderID.m_objMailboxId.m_strReaderID],
                                                                     p_ClsFolderCompletion.m_uiFolderItemsCnt);

                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eFolderItemsCompletion", ex);
            }
        }

        private static string GetFileNameFromNamingConvention(Common.NamingConvention p_NamConv, Mail p_objMail)
        {
            // Starts empty, so an exception or an unmatched convention returns an empty name after
            // the final Trim. Trim('_') also strips underscores that belong to the text itself:
            // subject "_draft_" under the Subject convention gives "draft".
            string p_FileName = string.Empty;
            try
            {
                switch (p_NamConv)
                {
                    case Common.NamingConvention.Subject:
                        // Subject convention: "Hi" stays "Hi", and an empty subject gives "no
                        // subject".
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = "no subject";
                        }
                        break;
                    case Common.NamingConvention.Subject_Date_DD_MM_YYYY:
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = "no subject";
                        }
                        // Day and month are not zero-padded. A mail sent on 5 March 2021 with
                        // subject "Hi" gives "Hi_5_3_2021".
                        p_FileName = p_FileName + "_" + p_objMail.SentOn.Day + "_" + p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Year;
                        break;
                    case Common.NamingConvention.From_Subject_Date_YYYY_MM_DD:
                        // The sender is optional here. With no sender, subject "Hi" and 5 March
                        // 2021 the text is "_Hi_2021_3_5", and the final Trim removes the leading
                        // underscore.
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            p_FileName = p_objMail.SenderEmailAddress;
                        }
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = p_FileName + "_" + "no subject";
                        }
                        // For example, sender a@b, subject "Hi" and a date of 5 March 2021 give
                        // "a@b_Hi_2021_3_5".
                        p_FileName = p_FileName + "_" + p_objMail.SentOn.Year + "_" + p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Day;
                        break;
                    case Common.NamingConvention.Date_DD_MM_YYYY_From_Subject:
                        // For 5 March 2021, sender a@b and subject Hi this gives
                        // "5_3_2021_a@b_Hi".
                        p_FileName = p_objMail.SentOn.Day + "_" + p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Year;
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.SenderEmailAddress;
                        }
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = p_FileName + "_" + "no subject";
                        }
                        break;
                    case Common.NamingConvention.Date_MM_DD_YYYY_Subject_From:
                        // Month comes first and the sender last: the same mail gives
                        // "3_5_2021_Hi_a@b".
                        p_FileName = p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Day + "_" + p_objMail.SentOn.Year;
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = p_FileName + "_" + "no subject";
                        }
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.SenderEmailAddress;
                        }
                        break;
                    case Common.NamingConvention.Date_YYYY_MM_DD_From_Subject:
                        // Same parts as the day-first variant but year first: "2021_3_5_a@b_Hi".
                        p_FileName = p_objMail.SentOn.Year + "_" + p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Day;
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.SenderEmailAddress;
                        }
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = p_FileName + "_" + "no subject";
                        }
                        break;
                    case Common.NamingConvention.Date_YYYY_MM_DD_Subject:
                        // No sender: "2021_3_5_Hi", or "2021_3_5_no subject" for an empty subject.
                        p_FileName = p_objMail.SentOn.Year + "_" + p_objMail.SentOn.Month + "_" + p_objMail.SentOn.Day;
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            p_FileName = p_FileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            p_FileName = p_FileName + "_" + "no subject";
                        }
                        break;
                    default:
                        break;
                }
                // Only the local parameter is cleared; the caller's mail is untouched.
                p_objMail = null;
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetFileNameFromNamingConvention", e);
            }
            // Leading and trailing underscores are trimmed, so an empty sender in the From-first
            // conventions does not leave the name starting with "_".
            return p_FileName.Trim('_');
        }

        /// <summary>
        /// Builds the folder key used by m_ReaderId_Dict and the grid handlers. A null folder or
        /// mailbox id throws inside, is logged, and null is returned; a caller then using null as a
        /// dictionary key gets ArgumentNullException.
        /// </summary>
        internal static string GetUniqueFolderID(FolderID p_objFolderID)
        {
            string p_UniqueFolderID = null;
            try
            {
                // The key has the form readerGuid_mailboxId_folderId and indexes the per-reader
                // grid tables. ExportSingleItem relies on the folder id being the last
                // "_"-separated part.
                p_UniqueFolderID = p_objFolderID.m_objMailboxId.m_strReaderID + "_" + p_objFolderID.m_objMailboxId.m_strMailboxID + "_" + p_objFolderID.m_strFolderID;
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetUniqueFolderID", e);
            }
            return p_UniqueFolderID;
        }

        /// <summary>
        /// this method clears the User controls
        /// </summary>
        private static void ClearUserControls()
        {
            // Blanks every grid and detail control; RemoveFileInfoFrmDtStruct calls it when the
            // file shown in them is closed.
            try
            {
                // ViewDict is created by Init, so this check only matters if Init failed.
                if (ViewDict != null)
                {
                    // The indexer throws KeyNotFoundException for any view DisplayView never
                    // created, and the catch then skips every control after it; the null checks
                    // cover only views cached as null.
                    MailsViewUserControl ObjectMailsView =
                                (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                    if (null != ObjectMailsView)
                    {
                        ObjectMailsView.ClearMailsViewUserCtrl();
                    }
                    SysMailPreviewTabControl MailPreviewTabControlObj =
                    (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
                    if (null != MailPreviewTabControlObj)
                    {
                        // Passing null blanks the mail preview.
                        MailPreviewTabControlObj.SetObjectToView(null);
                    }
                    CalendarsViewUserControl CalendarsViewObj =
                        (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                    if (null != CalendarsViewObj)
                    {
                        CalendarsViewObj.ClearCalendarViewUserCtrl();
                    }
                    // Detail views are emptied with ClearValues, grids with their own clear
                    // methods.
                    SysPreviewControls.UserControls.Task.DetailCalendarView CalendarViewObj =
                      (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
                    if (null != CalendarViewObj)
                    {
                        CalendarViewObj.ClearValues();
                    }
                    ContactsViewUserControl ContactsViewObj =
                       (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                    if (null != ContactsViewObj)
                    {
                        ContactsViewObj.ClearContactsViewUserCtrl();
                    }
                    SysPreviewControls.UserControls.Contacts.DetailContactView ContactViewObj =
                        (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
                    if (null != ContactViewObj)
                    {
                        ContactViewObj.ClearValues();
                    }
                    TasksViewUserControl TasksViewObj =
                        (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                    if (null != TasksViewObj)
                    {
                        TasksViewObj.ClearTasksViewUserCtrl();
                    }
                    SysPreviewControls.UserControls.Task.DetailTaskView TaskViewObj =
                       (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
                    if (null != TaskViewObj)
                    {
                        TaskViewObj.ClearValues();
                    }
                    NotesViewUserControl NotesViewObj =
                       (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                    if (null != NotesViewObj)
                    {
                        NotesViewObj.ClearNotesViewUserCtrl();
                    }
                    SysPreviewControls.UserControls.DetailNoteView NoteViewObj =
                                (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];                    
                }
                
                
            
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "ClearUserControl", e);
            }
        }

        
        /// <summary>
        /// Clears the grid and detail control for one folder type before GetFolderItems shows that
        /// folder. A folder of type Unknown matches no case, so nothing is cleared for it here.
        /// </summary>
        private static void ClearUserControl(Folder p_FolderObj)
        {
            try
            {
                // Unlike ClearUserControls, these casts are not null-checked, so every control for
                // the folder's type must already be in ViewDict.
                switch (p_FolderObj.m_FolderType)
                {

                    case FolderType.Mail:
                        {
                            MailsViewUserControl ObjectMailsView =
                                (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                            // Mail folder: the grid is cleared and the preview blanked.
                            ObjectMailsView.ClearMailsViewUserCtrl();
                            SysMailPreviewTabControl MailPreviewTabControlObj =
                            (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
                            MailPreviewTabControlObj.SetObjectToView(null);
                            break;
                        }
                        
                    case FolderType.Calendar:
                        {
                            CalendarsViewUserControl CalendarsViewObj =
                                (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                            // Calendar folder: grid cleared, then the calendar detail values.
                            CalendarsViewObj.ClearCalendarViewUserCtrl();
                            SysPreviewControls.UserControls.Task.DetailCalendarView CalendarViewObj =
                              (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
                            CalendarViewObj.ClearValues();
                            break;
                        }
                        
                    case FolderType.Contact:
                        {
                            ContactsViewUserControl ContactsViewObj =
                               (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                            ContactsViewObj.ClearContactsViewUserCtrl();
                            SysPreviewControls.UserControls.Contacts.DetailContactView ContactViewObj =
                                (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
                            ContactViewObj.ClearValues();
                            break;
                        }
                        
                    case FolderType.Task:
                        {
                            TasksViewUserControl TasksViewObj =
                              (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                            TasksViewObj.ClearTasksViewUserCtrl();
                            SysPreviewControls.UserControls.Task.DetailTaskView TaskViewObj =
                               (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
                            TaskViewObj.ClearValues();
                            break;
                        }
                        
                    case FolderType.Note:
                        {
                            NotesViewUserControl NotesViewObj =
                                            (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                            NotesViewObj.ClearNotesViewUserCtrl();
                            SysPreviewControls.UserControls.DetailNoteView NoteViewObj =
                                (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];                            
                            break;
                        }
                        
                    case FolderType.Journal:
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl ObjectJournalView =
                                (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                            ObjectJournalView.ClearJournalsViewUserCtrl();
                            SysPreviewControls.UserControls.Journal.DetailJournalView JournalViewObj =
                                (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
                            JournalViewObj.ClearValues();
                            break;
                        }
                        
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "ClearUserControl", e);
            }
        }

        /// <summary>
        /// Stores the form every handler talks to. It must be called before DisplayView or Scan,
        /// which both use the stored form.
        /// </summary>
        internal static void StoreOutlookStyleUiObj(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            OutlookStyleUIObj = p_OutlookStyleUIObj;
        }

        /// <summary>
        /// Creates and caches each named view on first use and, when p_DisplayView is true, asks
        /// the form to load it. Passing false only creates and caches, so event handlers can find
        /// controls before they are shown.
        /// </summary>
        internal static void DisplayView(string[] ViewNames, bool p_DisplayView)
        {
            try
            {
                foreach (string ViewName in ViewNames)
                {
                    // Attributes are looked up on every call, cached view or not, and passed to
                    // LoadView with the control.
                    ViewAttributes ViewAttributesObj = AttrManagerObj.GetViewAttributes(ViewName);
                    // Each view is created once and cached in ViewDict. Later calls only reload
                    // the cached control.
                    if (ViewDict.ContainsKey(ViewName))
                    {
                        if (p_DisplayView)
                        {
                            OutlookStyleUIObj.LoadView(ViewAttributesObj, ViewDict[ViewName]);
                        }
                        // A cached view is never rebuilt, so its event wiring from GetViewObject
                        // stays in place.
                        continue;
                    }
                    IView ViewObj = null;
                    // Attributes of any other type are skipped: no control is created and nothing
                    // is loaded.
                    if (ViewAttributesObj is UserControlViewAttributes)
                    {
                        UserControlViewAttributes UserControlViewAttributesObj = (UserControlViewAttributes)ViewAttributesObj;
                        // Views whose parent is not "OutlookStyleUI" are neither created nor
                        // cached, and LoadView receives null for them.
                        switch (UserControlViewAttributesObj.ViewParent)
                        {
                            case "OutlookStyleUI":
                                ViewObj = GetViewObject(ViewName);
                                // Attributes are applied once, before the control is cached.
                                AssignAttributesToView(ViewObj, ViewAttributesObj);
                                // A null result from GetViewObject is cached too, so later calls
                                // for that name reuse the cached null.
                                ViewDict.Add(ViewName, ViewObj);
                                break;
                        }

                        if (p_DisplayView)
                        {
                            OutlookStyleUIObj.LoadView(ViewAttributesObj, ViewObj);
                        }
                    }
                    
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "DisplayView", e);
            }
        }

        /// <summary>
        /// Opens a mailbox file: loads the reader, registers it, adds the file's root node and
        /// starts the scan. Every event handler depends on the registrations made here.
        /// </summary>
        internal static void Scan(string FilePath)
        {
            try
            {
                string Factory_ClassName = string.Empty;
                string DllName = string.Empty;
                // Set before any event can fire, because the mailbox and folder handlers read it.
                m_SelectedFilePath = FilePath;

                ReaderManager m_ReaderMan = new ReaderManager();

                // If no matching reader entry is found, both outputs stay empty and ReaderAssembly
                // becomes just the directory plus a backslash. GetReader then fails, and the error
                // is logged here.
                GetClassNameFromReaderXMLFile(out Factory_ClassName, out DllName);

                // For example, DynamicDllPath D:\d and DllName r.dll give D:\d\r.dll.
                string ReaderAssembly = UserInput.DynamicDllPath + "\\" + DllName;

                CreateParam param = new CreateParam();
                // param is placed in the array before it is filled; because it is a reference,
                // GetReader still sees the source and destination paths set below. The fixed GUID
                // string is passed as the second extra parameter.
                object[] AdditionalParameters = { param, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}" };

                TORTEZA.MailExaminerCommon.CheckItemType chktype = new CheckItemType();
                // bChkAll is set on the CheckItemType that goes into ScanParams below.
                chktype.bChkAll = true;

                // Source is the scanned file; destination is the app folder, whose files
                // ClearTempFiles deletes.
                param.m_strSourcePath = FilePath;
                param.m_strDestinationPath = Common.Strings.AppDirPath;

                // The cast throws if the created object does not implement IReader2; the error is
                // logged and nothing is registered.
                IReader2 m_IReaderObj = (IReader2)m_ReaderMan.GetReader(ReaderAssembly, Factory_ClassName, AdditionalParameters);

                // Every reader is registered in four parallel dictionaries: by file path, and by
                // reader GUID for the object, the path and the scan type.
                // RemoveFileInfoFrmDtStruct must remove the same keys. Adding a file path that is
                // already open throws at this line and aborts the scan.
                m_FilePath_ReaderObj.Add(m_SelectedFilePath, m_IReaderObj);
                // The Guid's default string form is the key for every reader-id dictionary.
                m_ReaderId_ReaderObj.Add(m_IReaderObj.m_ReaderGuid.ToString(), m_IReaderObj);
                m_ReaderId_FilePath.Add(m_IReaderObj.m_ReaderGuid.ToString(), FilePath);
                // The scan type is captured per reader at scan time, so later changes to
                // Common.Scantype do not affect readers already opened.
                m_Readerid_ScanType.Add(m_IReaderObj.m_ReaderGuid.ToString(), Common.Scantype);
                // Events are subscribed before the root node is added and before Scan starts, so
                // no event raised by the scan is missed.
                RegisterReaderEvents(m_IReaderObj);

                Common.NodeInfo objNode = new Common.NodeInfo();
                objNode.FilePath = m_SelectedFilePath;
                objNode.Nodetype = Common.NodeType.FileNode;
                // A placeholder folder carrying only the reader id, so the form can tie the file
                // node to this reader.
                Folder objFolder = new Folder();
                objFolder.m_objFolderID = new FolderID();
                objFolder.m_objFolderID.m_objMailboxId = new MailboxID();
                // Convert.ToString on a Guid gives the same text as ToString, so this id matches
                // the dictionary keys above.
                objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(m_IReaderObj.m_ReaderGuid);
                objNode.Fldr = objFolder;
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    // The file node is added synchronously before Scan starts, so mailbox and
                    // folder events raised by the scan always find their root node.
                    OutlookStyleUIObj.Invoke((m_AddNodeDel)OutlookStyleUIObj.AddFolderToTreeView, objNode);
                }
                objNode = null;

                // The scan type passed here is the same value stored for this reader above, with
                // Actual mode and the item-type settings built earlier.
                ScanParams objScanParams = new ScanParams(Common.Scantype, 1, Mode.Actual, chktype);
                // The reader raises its mailbox, folder and item events as it scans, and the
                // handlers above receive them.
                m_IReaderObj.Scan(objScanParams);
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "Scan", e);
            }
        }


        /// <summary>
        /// Shows a folder's items: a cached table if one exists, otherwise the reader enumerates
        /// the folder and the found-item events build the table.
        /// </summary>
        internal static void GetFolderItems(Folder p_Folder)
        {
            try
            {
                bool bIsFolderPresent = false;

                // The grid and detail view for this folder type are cleared first, so the previous
                // folder's rows do not stay visible.
                ClearUserControl(p_Folder);

                // Remembered so that closing this file also blanks the grids.
                m_CurrentlyViewedReadrId = p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID;

                // Folders already filled by an earlier scan are shown straight from their cached
                // DataTable. Otherwise the reader is asked to enumerate the folder, and the rows
                // arrive through the found-item events.
                if (m_ReaderId_Dict.ContainsKey(p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
                {
                    Dictionary<string, DataTable> l_FolIdDictionary = m_ReaderId_Dict[p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID];
                    // The key must be built the same way as in the found-item handlers, or the
                    // cached table is not found.
                    string p_UniqueFolderID = GetUniqueFolderID(p_Folder.m_objFolderID);

                    if (l_FolIdDictionary.ContainsKey(p_UniqueFolderID))
                    {
                        DataTable dt = l_FolIdDictionary[p_UniqueFolderID];

                        // A null table falls through to the reader path, as if the folder were not
                        // cached.
                        if (dt != null)
                        {
                            switch (p_Folder.m_FolderType)
                            {
                                // Unknown folders are shown in the mail grid.
                                case FolderType.Mail:
                                case FolderType.Unknown:
                                    GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl ObjMailsViewObj =
                                        (GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl)ViewDict[Common.Strings.ViewNames._MailsViewUserControl];
                                    // Binds the cached table and redraws it, which also shows rows
                                    // added after the last 20-row refresh.
                                    ObjMailsViewObj.AssignDataTable(dt);
                                    ObjMailsViewObj.UpdateMailsViewUserCtrl();
                                    break;
                                case FolderType.Calendar:
                                    GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl ObjectCalendarsView =
                                         (GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl)ViewDict[Common.Strings.ViewNames._CalendarsViewUserControl];
                                    ObjectCalendarsView.AssignDataTable(dt);
                                    ObjectCalendarsView.UpdateCalendarsViewUserCtrl();
                                    break;
                                case FolderType.Contact:
                                    GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl ObjectContactsView =
                                         (GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl)ViewDict[Common.Strings.ViewNames._ContactsViewUserControl];
                                    ObjectContactsView.AssignDataTable(dt);
                                    ObjectContactsView.UpdateContactsViewUserCtrl();
                                    break;
                                case FolderType.Note:
                                    GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl ObjectNotesView =
                                        (GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl)ViewDict[Common.Strings.ViewNames._NotesViewUserControl];
                                        ObjectNotesView.AssignDataTable(dt);
                                        ObjectNotesView.UpdateNotesViewUserCtrl();
                                    break;
                                case FolderType.Task:
                                    GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl ObjtasksView =
                                       (GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl)ViewDict[Common.Strings.ViewNames._TasksViewUserControl];
                                    ObjtasksView.AssignDataTable(dt);
                                    ObjtasksView.UpdateTasksViewUserCtrl();
                                    break;
                                case FolderType.Journal:
                                    GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl ObjectJournalView =
                                        (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[Common.Strings.ViewNames._JournalsViewUserControl];
                                    ObjectJournalView.AssignDataTable(dt);
                                    ObjectJournalView.UpdateJournalsViewUserCtrl();
                                    break;
                                default:
                                    break;
                            }
                            // Marks the folder as shown, so the reader is not asked to enumerate
                            // it again.
                            bIsFolderPresent = true;
                        }
                    }


                }

                if (!bIsFolderPresent)
                {
                    // KeyNotFoundException here if the file was closed; the catch logs it.
                    IReader2 m_IReader = m_ReaderId_ReaderObj[p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID];
                    GetParams objGetParams = new GetParams();
                    objGetParams.EnumMode = Mode.Actual;
                    // Preview and reader output files are deleted before the folder is enumerated.
                    ClearTempFiles();
                    // GetFolderItems raises the found-item events, which fill the table and bind
                    // it to the grid. The refresh below only runs when the folder is not empty.
                    uint uiItemCount = m_IReader.GetFolderItems(p_Folder.m_objFolderID);

                    // With zero items nothing is redrawn.
                    if (uiItemCount > 0)
                    {
                        switch (p_Folder.m_FolderType)
                        {
                            case FolderType.Mail:
                            case FolderType.Unknown:
                                GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl ObjMailsViewObj =
                                    (GalneVan.Widgets.SysMessagingPreviewList.MailsViewUserControl)ViewDict[Common.Strings.ViewNames._MailsViewUserControl];
                                ObjMailsViewObj.UpdateMailsViewUserCtrl();
                                break;
                            case FolderType.Calendar:
                                GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl ObjectCalendarsView =
                                     (GalneVan.Widgets.SysMessagingPreviewList.CalendarsViewUserControl)ViewDict[Common.Strings.ViewNames._CalendarsViewUserControl];
                                ObjectCalendarsView.UpdateCalendarsViewUserCtrl();
                                break;
                            case FolderType.Contact:
                                GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl ObjectContactsView =
                                     (GalneVan.Widgets.SysMessagingPreviewList.ContactsViewUserControl)ViewDict[Common.Strings.ViewNames._ContactsViewUserControl];
                                ObjectContactsView.UpdateContactsViewUserCtrl();
                                break;
                            case FolderType.Note:
                                GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl ObjectNotesView =
                                    (GalneVan.Widgets.SysMessagingPreviewList.NotesViewUserControl)ViewDict[Common.Strings.ViewNames._NotesViewUserControl];
                                ObjectNotesView.UpdateNotesViewUserCtrl();
                                break;
                            case FolderType.Task:
                                GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl ObjtasksView =
                                   (GalneVan.Widgets.SysMessagingPreviewList.TasksViewUserControl)ViewDict[Common.Strings.ViewNames._TasksViewUserControl];
                                ObjtasksView.UpdateTasksViewUserCtrl();
                                break;
                            case FolderType.Journal:
                                GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl ObjectJournalView =
                                    (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[Common.Strings.ViewNames._JournalsViewUserControl];
                                ObjectJournalView.UpdateJournalsViewUserCtrl();
                                break;
                            default:
                                break;
                        }


                    }
                }

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderItems", e);
            }
        }

        /// <summary>
        /// This method will stop the scanning
        /// </summary>
        /// <param name="p_FilePath"></param>
        internal static void StopScan(string p_FilePath)
        {
            // Looks up by path, so the path must match the one given to Scan exactly; an unknown
            // path throws and is logged.
            try
            {
                IReader2 m_IReaderObj = m_FilePath_ReaderObj[p_FilePath];
                m_IReaderObj.StopProcess();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "StopScan", ex);
            }
        }
        /// <summary>
        /// Sets the module-wide export settings, loads the writer named in the request, and exports
        /// either one item or all checked rows.
        /// </summary>
        internal static void Export(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                // The export counter and settings are module-wide statics read by the reader event
                // handlers during an export, so they must be set before any items flow.
                ExpItmCnt = 0;
                m_ExportType = p_ExpInfoObj.ExpType;
                // DestFileNameWithOutExt is used only for SINGLE_FILE exports.
                m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;
                m_DestFolderPath = p_ExpInfoObj.DestFolderPath;
                // The naming convention affects mail file names only.
                m_NamingConv = p_ExpInfoObj.NameConv;

                string Factory_ClassName;
                string DllName;

                // An unmatched writer name leaves both outputs empty, so the assembly path is just
                // the DLL folder plus a backslash and GetWriter fails, which is logged.
                GetClassNameFromWriterXMLFile(p_ExpInfoObj.WriterName, out Factory_ClassName, out DllName);

                string WriterAssembly = UserInput.DynamicDllPath + "\\" + DllName;

                CreateWriterParams param = new CreateWriterParams();
                // The writer runs in Actual mode and writes to the request's destination file
                // path.
                param.objMode = TORTEZA.Writer.SysWriterCommon.Mode.Actual;
                param.p_strPath = p_ExpInfoObj.DestFilePath;
                // The writer's size limit is fixed at 19. Its unit is defined by the writer.
                param.SizeLimit = 19;

                object[] AdditionalParameters = { param };

                WriterManager m_WriterMan = new WriterManager();

                // Each export gets a new writer, which replaces the previous one in m_IWriterObj.
                m_IWriterObj = (IWriter)m_WriterMan.GetWriter(WriterAssembly, Factory_ClassName, AdditionalParameters);

                //Manual Exporting
                //Control flow comes here only when individual items are selected in the grid
                //Determine the type of the selected item and export it using the export sub methods
                if (p_ExpInfoObj.ExportItem != null)
                {
                    // ExportItem holds a single item id chosen in the grid.
                    ExportSingleItem(p_ExpInfoObj);
                }
                //Control flow comes here, if the Export button is clicked
                //Whole folder is exported in this case
                else
                {
                    // With no single item, every checked row in the cached folder tables is
                    // exported.
                    ExportAllSelectedItems(p_ExpInfoObj);
                }

                if (m_ExpStopFlag)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Export", ex);
            }
        }

        /// <summary>
        /// Loads a mail in Actual mode with attachments, makes sure an EML file exists, then either
        /// copies that file (EML export) or hands the mail to the writer.
        /// </summary>
        private static void ExportMail(MailID p_MailIDObj, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                CreateParams createParamObj = new CreateParams();

                GetParams p_GetParamsList = new GetParams();
                // ExcludeAll false keeps attachments in the fetched mail, which the writer then
                // receives.
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;

                string p_ReaderID = p_MailIDObj.m_objFolderID.m_objMailboxId.m_strReaderID;

                // Throws KeyNotFoundException if the mail's file is no longer open.
                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                Mail p_MailObj = m_IReader.GetMail(p_GetParamsList, p_MailIDObj);

                // A null mail is logged and not counted.
                if (p_MailObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "ExportMail", "f_MailObj is null");
                    return;

                }
                // Same conversion as in the event export path, so the EML copy below has a source
                // file.
                if (!File.Exists(p_MailObj.m_strEMLFilePath))
                {
                    TORTEZA.MessagingHelper.MailManipulator MailManipulatorObj = new TORTEZA.MessagingHelper.MailManipulator();
                    MailManipulatorObj.convertEmailItemToEml(ref p_MailObj, p_MailObj.m_strEMLFilePath, UserInput.TempFolderPath);
                }
                
                if (m_ExportType == Common.ExportType.EML)
                {
                    try
                    {
                        string m_OutlookFileName = GetFileNameFromNamingConvention(m_NamingConv, p_MailObj);
                        m_OutlookFileName = RemoveInvalidCharsFromFileName(m_OutlookFileName);
                        // EML copies go to m_DestFolderPath, while the writer path below uses the
                        // p_DestFolderPath argument.
                        string m_OutlookFullName = m_DestFolderPath + '\\' + m_OutlookFileName;
                        string outlookFileName = m_OutlookFullName + ".eml";

                        int i = 1;
                        // The suffix scheme matches the one used in p_IReaderObj_eGetMail. For
                        // example, "Report.eml" existing leads to "Report(1).eml".
                        while (File.Exists(outlookFileName))
                        {
                            outlookFileName = m_OutlookFullName + "(" + Convert.ToString(i++) + ").eml";
                        }
                        // No overwrite: the suffix loop has already picked a name that did not
                        // exist.
                        File.Copy(p_MailObj.m_strEMLFilePath, outlookFileName);
                        ExpItmCnt++;
                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                        // On a successful EML copy the writer is never called. On failure the
                        // catch falls through to the writer path below.
                        return;
                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ExportMail", ex);
                    }
                }
                // SINGLE_FILE shares one base name; other types derive it from the naming
                // convention.
                if (m_ExportType == Common.ExportType.SINGLE_FILE)
                {
                    createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                }
                else
                {
                    createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(m_NamingConv, p_MailObj));
                }

                createParamObj.objGenericMsgItem = p_MailObj;

                // Writer output goes to the folder passed in by the caller.
                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                // The tree folder passed in is handed to the writer together with the item.
                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportMail", ex);
            }
        }

        /// <summary>
        /// Fetches an appointment in Actual mode with attachments and writes it through the current
        /// writer.
        /// </summary>
        private static void ExportCalender(AppointmentID p_AppointmentID, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                AppointmentItem p_CalendarObj = null;

                CreateParams createParamObj = new CreateParams();

                // The reader id inside the appointment id selects the reader.
                string p_ReaderID = p_AppointmentID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                GetParams p_GetParamsList = new GetParams();
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;
                if (p_AppointmentID != null)
                {
                    // Actual mode with attachments not excluded, like the other export helpers.
                    p_CalendarObj = m_IReader.GetCalendar(p_GetParamsList, p_AppointmentID);

                    if (p_CalendarObj != null)
                    {
                        if (m_ExportType == Common.ExportType.SINGLE_FILE)
                        {
                            createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            // Empty subjects export as "no_Subject_Calendar"; others have invalid
                            // characters replaced.
                            if (string.IsNullOrEmpty(p_CalendarObj.Subject))
                            {
                                createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Calendar";
                            }
                            else
                            {
                                createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_CalendarObj.Subject);
                            }
                        }
                    }
                }
                createParamObj.objGenericMsgItem = p_CalendarObj;

                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                // Sent with the folder the caller found in the tree.
                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                // Counted after AddItem returns; an exception in AddItem skips the count and is
                // logged.
                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportCalender", ex);
            }
        }

        /// <summary>
        /// Contact export: the same steps, with FileAs as the name source.
        /// </summary>
        private static void ExportContact(ContactID p_ContactID, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                ContactItem p_ContactObj = null;

                CreateParams createParamObj = new CreateParams();

                string p_ReaderID = p_ContactID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                GetParams p_GetParamsList = new GetParams();
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;
                if (p_ContactID != null)
                {
                    p_ContactObj = m_IReader.GetContact(p_GetParamsList, p_ContactID);

                    if (p_ContactObj != null)
                    {
                        if (m_ExportType == Common.ExportType.SINGLE_FILE)
                        {
                            createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            // An empty FileAs gives a fixed placeholder name.
                            if (string.IsNullOrEmpty(p_ContactObj.FileAs))
                            {
                                createParamObj.DestinationFileNameWithoutExtension = "no_FileAS_Contact";
                            }
                            else
                            {
                                createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_ContactObj.FileAs);
                            }
                        }
                    }
                }

                createParamObj.objGenericMsgItem = p_ContactObj;

                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportContact", ex);
            }
        }

        /// <summary>
        /// Note export in Actual mode; the name comes from the subject or "no_Subject_Note".
        /// </summary>
        private static void ExportNote(NoteID p_NoteID, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                NoteItem p_NoteObj = null;

                CreateParams createParamObj = new CreateParams();

                string p_ReaderID = p_NoteID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                GetParams p_GetParamsList = new GetParams();
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;
                if (p_NoteID != null)
                {
                    p_NoteObj = m_IReader.GetNote(p_GetParamsList, p_NoteID);

                    if (p_NoteObj != null)
                    {
                        if (m_ExportType == Common.ExportType.SINGLE_FILE)
                        {
                            createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(p_NoteObj.Subject))
                            {
                                createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Note";
                            }
                            else
                            {
                                createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_NoteObj.Subject);
                            }
                        }
                    }
                }

                createParamObj.objGenericMsgItem = p_NoteObj;

                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                // Writer call followed by the count update, as in the other export helpers.
                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }

        /// <summary>
        /// Task export in Actual mode; the name comes from the subject or "no_Subject_Task".
        /// </summary>
        private static void ExportTask(TaskID p_TaskID, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                TaskItem p_TaskObj = null;

                CreateParams createParamObj = new CreateParams();

                string p_ReaderID = p_TaskID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                GetParams p_GetParamsList = new GetParams();
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;
                if (p_TaskID != null)
                {
                    p_TaskObj = m_IReader.GetTask(p_GetParamsList, p_TaskID);

                    if (p_TaskObj != null)
                    {
                        if (m_ExportType == Common.ExportType.SINGLE_FILE)
                        {
                            createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(p_TaskObj.Subject))
                            {
                                createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Task";
                            }
                            else
                            {
                                createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_TaskObj.Subject);
                            }
                        }
                    }
                }


                createParamObj.objGenericMsgItem = p_TaskObj;

                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }

        /// <summary>
        /// Journal export in Actual mode; the name comes from the subject or "no_Subject_Journal".
        /// </summary>
        private static void ExportJournal(JournalID p_JournalID, Folder p_FoldObj, string p_DestFolderPath)
        {
            try
            {
                JournalItem p_JournalObj = null;

                CreateParams createParamObj = new CreateParams();

                string p_ReaderID = p_JournalID.m_objFolderID.m_objMailboxId.m_strReaderID;

                IReader2 m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                GetParams p_GetParamsList = new GetParams();
                p_GetParamsList.EnumMode = Mode.Actual;
                p_GetParamsList.AttachFilter = new AttachFilterOptions();
                p_GetParamsList.AttachFilter.ExcludeAll = false;
                if (p_JournalID != null)
                {
                    p_JournalObj = m_IReader.GetJournal(p_GetParamsList, p_JournalID);

                    if (p_JournalObj != null)
                    {
                        if (m_ExportType == Common.ExportType.SINGLE_FILE)
                        {
                            createParamObj.DestinationFileNameWithoutExtension = m_DestFileName;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(p_JournalObj.Subject))
                            {
                                createParamObj.DestinationFileNameWithoutExtension = "no_Subject_Journal";
                            }
                            else
                            {
                                createParamObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_JournalObj.Subject);
                            }
                        }
                    }
                }


                createParamObj.objGenericMsgItem = p_JournalObj;

                createParamObj.DestinationFolderPath = p_DestFolderPath;

                createParamObj.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, createParamObj);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }

        /// <summary>
        /// Exports the one grid item in the request. The type of the tree folder decides which id
        /// cast and export helper are used.
        /// </summary>
        private static void ExportSingleItem(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                string p_UniqueFolderID = string.Empty;

                Folder p_FoldObj = null;

                string p_ReaderID = string.Empty;

                IReader2 m_IReader = null;

                // Every grid id type is handled here as a GenericItemID, and each case below casts
                // it to its specific type.
                GenericItemID p_ItemID = (GenericItemID)p_ExpInfoObj.ExportItem;

                p_UniqueFolderID = p_ItemID.m_objFolderID.GetUniqueFolderID();

                // Everything from the last underscore onward is cut off. For example, "r_m_f_x"
                // becomes "r_m_f". This assumes the item's unique id has exactly one more trailing
                // segment than the folder key that the tree list uses.
                p_UniqueFolderID = p_UniqueFolderID.Remove(p_UniqueFolderID.LastIndexOf('_'));
                // The item's reader id picks the reader whose source path identifies the file in
                // the tree.
                p_ReaderID = p_ItemID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // Throws if the file was closed after the item was listed.
                m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                //Searching the tree node with the unique foldered key
                p_FoldObj = (TORTEZA.SysMessagingItems.Folder)OutlookStyleUIObj.GetFolderFromFolderList(p_UniqueFolderID, m_IReader.m_strSrcFilePath);

                //Determining the type of the file to call the appropriate export methods

                switch (p_FoldObj.m_FolderType)
                {

                    // Unknown folders match no case and fall to default, so nothing is exported
                    // for them here.
                    case FolderType.Mail:
                        // The cast throws if the id is not a MailID; the error is logged.
                        MailID _MailId = (MailID)p_ItemID;
                        ExportMail(_MailId, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;

                    case FolderType.Calendar:
                        AppointmentID _AppointmentID = (AppointmentID)p_ItemID;
                        ExportCalender(_AppointmentID, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;

                    case FolderType.Contact:
                        ContactID _ContactID = (ContactID)p_ItemID;
                        ExportContact(_ContactID, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;
                    case FolderType.Note:
                        NoteID _NoteID = (NoteID)p_ItemID;
                        ExportNote(_NoteID, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;
                    case FolderType.Task:
                        TaskID _TaskID = (TaskID)p_ItemID;
                        ExportTask(_TaskID, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;
                    case FolderType.Journal:
                        JournalID _JournalID = (JournalID)p_ItemID;
                        ExportJournal(_JournalID, p_FoldObj, p_ExpInfoObj.DestFolderPath);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "ExportSingleItem", e);
            }
        }

        /// <summary>
        /// Exports every row whose checkbox is set, in every cached folder table of every open
        /// reader. Folders never scanned or opened have no table and add nothing.
        /// </summary>
        private static void ExportAllSelectedItems(Common.ExportInfo p_ExpInfoObj)
        {
            try
            {


                string p_ReaderID = string.Empty;

                IReader2 m_IReader = null;

                string p_FolIdUni = string.Empty;

                DataTable p_FolSelectedDataTableObj = null;

                DataRow[] p_FolSelectedSubDataTableObj = null;

                MailID p_MailIdObj = null;

                Folder p_FolObj = null;

                // The reader and folder maps must not change during this loop; adding a table
                // while it runs makes the enumerator throw InvalidOperationException and ends the
                // export.
                foreach (KeyValuePair<string, Dictionary<string, DataTable>> kvp in m_ReaderId_Dict)
                {
                    p_ReaderID = kvp.Key;
                    // Each cached reader must still be registered; otherwise the lookup throws and
                    // the whole export stops.
                    m_IReader = m_ReaderId_ReaderObj[p_ReaderID];

                    Dictionary<string, DataTable> l_FolIdDictionary = kvp.Value;

                    foreach (KeyValuePair<string, DataTable> l_FolIdkvp in l_FolIdDictionary)
                    {
                        // The key has the readerGuid_mailboxId_folderId form used to find the tree
                        // folder.
                        p_FolIdUni = l_FolIdkvp.Key;
                        p_FolSelectedDataTableObj = l_FolIdkvp.Value;

                        // Only rows whose "Select All" checkbox column is true are exported. Each
                        // row's "Tag" column holds the item id.
                        p_FolSelectedSubDataTableObj = p_FolSelectedDataTableObj.Select("[Select All] = true");

                        // Folders with no checked rows are skipped, and their names never reach
                        // the progress display.
                        if (p_FolSelectedSubDataTableObj.Length != 0)
                        {
                            // The tree folder supplies both the type that selects the export
                            // helper and the name shown in the progress display.
                            p_FolObj = (TORTEZA.SysMessagingItems.Folder)OutlookStyleUIObj.GetFolderFromFolderList(p_FolIdUni, m_IReader.m_strSrcFilePath);

                            // Progress shows the folder's name before its rows are exported.
                            OutlookStyleUIObj.UpdateFolderNmInExpPrg(p_FolObj.m_strFolderName);

                            foreach (DataRow Row in p_FolSelectedSubDataTableObj)
                            {
                                // The stop flag is checked before each item, so a stop takes
                                // effect between items and ends the whole export, not just the
                                // current folder.
                                if (m_ExpStopFlag)
                                {
                                    return;
                                }

                                switch (p_FolObj.m_FolderType)
                                {

                                    case FolderType.Mail:
                                    case FolderType.Unknown:
                                        // The row's Tag value is cast to the id type that matches
                                        // the folder type.
                                        p_MailIdObj = (MailID)Row["Tag"];
                                        if (p_MailIdObj == null)
                                        {
                                            LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", "f_MailIdObj is null");
                                            // A null mail id aborts the whole export, while a null
                                            // id of any other type only skips that row.
                                            return;
                                        }
                                        ExportMail(p_MailIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        break;
                                    // Contact, calendar and note rows with null ids are skipped by
                                    // break, which leaves only the switch.
                                    case FolderType.Contact:

                                        ContactID p_ContactIdObj = (ContactID)Row["Tag"];
                                        if (p_ContactIdObj == null)
                                        {
                                            break;
                                        }
                                        ExportContact(p_ContactIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        break;
                                    case FolderType.Calendar:

                                        AppointmentID p_CalendarIdObj = (AppointmentID)Row["Tag"];
                                        if (p_CalendarIdObj == null)
                                        {
                                            break;
                                        }
                                        ExportCalender(p_CalendarIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        break;
                                    case FolderType.Note:
                                        NoteID p_NoteIdObj = (NoteID)Row["Tag"];
                                        if (p_NoteIdObj == null)
                                        {
                                            break;
                                        }
                                        ExportNote(p_NoteIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        break;
                                    case FolderType.Task:
                                        TaskID p_TaskIdObj = (TaskID)Row["Tag"];

                                        ExportTask(p_TaskIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        break;
                                    case FolderType.Journal:
                                        JournalID p_JournalIdObj = (JournalID)Row["Tag"];
                                        if (p_JournalIdObj != null)
                                        {
                                            ExportJournal(p_JournalIdObj, p_FolObj, p_ExpInfoObj.DestFolderPath);
                                        }
                                        break;
                                }


                            }

                            // Locals are reset before the next folder; nothing is removed from the
                            // cache.
                            p_FolSelectedSubDataTableObj = null;
                            p_FolSelectedDataTableObj = null;
                            p_FolObj = null;


                        }

                    }
                }

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", e);
            }
        }

        /// <summary>
        /// This method will add or remove passed folder id to the array of selected folder id to export.
        /// These folders will be used in exporting mails, notes, contacts and task
        /// </summary>
        /// <param name="p_FolderObj"></param>
        /// <param name="p_SelectValue"></param>
        internal static void AddFolderIdToSelectedList(Folder p_FolderObj, bool p_SelectValue)
        {
            try
            {
                // Folders are grouped under the reader id taken from their own id.
                string p_ReaderID = p_FolderObj.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (p_SelectValue)
                {
                    // The map is internal, so it is recreated if it was set to null elsewhere.
                    if (null == m_SelectedMailFolders)
                    {
                        m_SelectedMailFolders = new Dictionary<string, ArrayList>();
                    }

                    // The first selected folder of a reader creates that reader's list.
                    if (!m_SelectedMailFolders.ContainsKey(p_ReaderID))
                    {
                        ArrayList p_FolderObjArr = new ArrayList();
                        p_FolderObjArr.Add(p_FolderObj);
                        m_SelectedMailFolders.Add(p_ReaderID, p_FolderObjArr);
                    }
                    else
                    {

                        // Contains uses the Folder's equality, so the same folder object cannot be
                        // listed twice.
                        if (!m_SelectedMailFolders[p_ReaderID].Contains(p_FolderObj))
                        {
                            m_SelectedMailFolders[p_ReaderID].Add(p_FolderObj);
                        }
                    }
                    // Selecting a mail or Unknown folder sets the flag directly; removal
                    // recomputes it below.
                    if (p_FolderObj.m_FolderType == FolderType.Mail || p_FolderObj.m_FolderType == FolderType.Unknown)
                    {
                        m_MailFolderSelected = true;
                    }
                }
                else
                {
                    // When the last selected folder of a reader is removed, the reader key is
                    // dropped. m_MailFolderSelected then tells whether any mail folder of any
                    // reader is still selected.
                    if (null != m_SelectedMailFolders && m_SelectedMailFolders.ContainsKey(p_ReaderID))
                    {
                        // ArrayList.Remove drops the first matching element; duplicates cannot
                        // exist because add checks Contains. If the reader has no entry, the flag
                        // is left as it was.
                        if (m_SelectedMailFolders[p_ReaderID].Contains(p_FolderObj))
                        {
                            m_SelectedMailFolders[p_ReaderID].Remove(p_FolderObj);
                        }
                        if (m_SelectedMailFolders[p_ReaderID].Count == 0)
                        {
                            m_SelectedMailFolders.Remove(p_ReaderID);
                        }
                        // Reset, then set again if any remaining folder of any reader is mail or
                        // Unknown. Deselecting the last mail folder while a contacts folder stays
                        // selected leaves it false.
                        m_MailFolderSelected = false;
                        foreach (ArrayList l_Folders in m_SelectedMailFolders.Values)
                        {
                            foreach (Folder l_Folder in l_Folders)
                            {
                                if (l_Folder.m_FolderType == FolderType.Mail || l_Folder.m_FolderType == FolderType.Unknown)
                                {
                                    m_MailFolderSelected = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "AddFilePresenterFolderIdToSelectedList", e);
            }
        }

        /// <summary>
        /// This method will remove the treenode and items present in item list and other
        /// structure from the file it is closed.
        /// </summary>
        /// <param name="p_FilePath"></param>
        internal static void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            try
            {
                // This throws when the path was never scanned. The exception is logged and none of
                // the other entries are removed.
                string p_ReaderID = m_FilePath_ReaderObj[p_FilePath].m_ReaderGuid.ToString();
                // Removed first; if a later step throws, the remaining entries stay in place.
                m_FilePath_ReaderObj.Remove(p_FilePath);
                if (null != m_ReaderId_ReaderObj && m_ReaderId_ReaderObj.ContainsKey(p_ReaderID))
                {
                    m_ReaderId_ReaderObj.Remove(p_ReaderID);
                }
                if (null != m_ReaderId_FilePath && m_ReaderId_FilePath.ContainsKey(p_ReaderID))
                {
                    m_ReaderId_FilePath.Remove(p_ReaderID);
                }
                if (null != m_Readerid_ScanType && m_Readerid_ScanType.ContainsKey(p_ReaderID))
                {
                    m_Readerid_ScanType.Remove(p_ReaderID);
                }
                if (null != m_ReaderId_Dict && m_ReaderId_Dict.ContainsKey(p_ReaderID))
                {
                    if (null != m_ReaderId_Dict[p_ReaderID])
                    {
                        // The folder tables are cleared out of the map before the map itself is
                        // removed.
                        m_ReaderId_Dict[p_ReaderID].Clear();
                    }
                    m_ReaderId_Dict.Remove(p_ReaderID);
                }

                // Selections for the file go too; m_MailFolderSelected is not recomputed here.
                if (null != m_SelectedMailFolders && m_SelectedMailFolders.ContainsKey(p_ReaderID))
                {
                    m_SelectedMailFolders.Remove(p_ReaderID);
                }
                // The grids are cleared only when they show data from the file being closed.
                if (!string.IsNullOrEmpty(m_CurrentlyViewedReadrId) && m_CurrentlyViewedReadrId == p_ReaderID)
                {
                    // Clears every grid and detail control, not only those of one folder type.
                    ClearUserControls();
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", e);
            }
        }


        /// <summary>
        /// Passes the header checkbox state to the grid for the named view; names other than the
        /// six grid views are ignored. The cast must match the control cached under that name.
        /// </summary>
        internal static void StoreCkBoxValue(string p_strView, bool p_checked)
        {
            try
            {

                switch (p_strView)
                {
                    case Common.Strings.ViewNames._MailsViewUserControl:
                        {
                            // The indexer throws for a view not yet created; the catch logs it.
                            MailsViewUserControl currentView = (MailsViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                        
                    case Common.Strings.ViewNames._CalendarsViewUserControl:
                        {
                            CalendarsViewUserControl currentView = (CalendarsViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                        
                    case Common.Strings.ViewNames._ContactsViewUserControl:
                        {
                            ContactsViewUserControl currentView = (ContactsViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                    case Common.Strings.ViewNames._TasksViewUserControl:
                        {
                            TasksViewUserControl currentView = (TasksViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                        
                    case Common.Strings.ViewNames._NotesViewUserControl:
                        {
                            NotesViewUserControl currentView = (NotesViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                        
                    case Common.Strings.ViewNames._JournalsViewUserControl:
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl currentView = 
                                (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[p_strView];
                            currentView.StoreCkBoxValue(p_checked);
                            break;
                        }
                        
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", ex);
            }
        }


        /// <summary>
        /// Same dispatch as StoreCkBoxValue, but it matches literal view names and calls
        /// CheckCkBox, so it finds a control only if DisplayView cached it under exactly that
        /// string.
        /// </summary>
        internal static void CheckCKBox(string p_strView, bool p_checked)
        {
            try
            {
                switch (p_strView)
                {
                    case "MailsViewUserControl":
                        {
                            MailsViewUserControl currentView = (MailsViewUserControl)ViewDict[p_strView];
                            // Passes the state to the mail grid's CheckCkBox.
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    case "CalendarsViewUserControl":
                        {
                            CalendarsViewUserControl currentView = (CalendarsViewUserControl)ViewDict[p_strView];
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    case "ContactsViewUserControl":
                        {
                            ContactsViewUserControl currentView = (ContactsViewUserControl)ViewDict[p_strView];
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    case "TasksViewUserControl":
                        {
                            TasksViewUserControl currentView = (TasksViewUserControl)ViewDict[p_strView];
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    case "NotesViewUserControl":
                        {
                            NotesViewUserControl currentView = (NotesViewUserControl)ViewDict[p_strView];
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    case "JournalsViewUserControl":
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl currentView = 
                                (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict[p_strView];
                            currentView.CheckCkBox(p_checked);
                            break;
                        }
                        
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", ex);
            }
        }
    }        
}
