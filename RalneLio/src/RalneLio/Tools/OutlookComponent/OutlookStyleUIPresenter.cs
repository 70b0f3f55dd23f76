/*
 * Acts as the presenter between the Outlook-style main view and the static ViewManager. It runs
 * the scan of each added file and each export on a BackgroundWorker while a modal progress dialog
 * waits for the worker to finish. Folder fetches go to ViewManager on a thread-pool thread. It
 * also fills DataTables with one row per .msg, .emlx or .eml file in a folder, reads application
 * settings and localized labels, and creates the application data folders. Scans depend on shared
 * state: the list of added paths and a static count of them, whose last entry is the file the scan
 * worker reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using System.Configuration;
using System.Windows.Forms;
using System.Threading;
using PrinoVex.Gadgets;
using SYSLocalLibrary;
using Logger;
using RalneLio.Tools.OutlookComponent.Classes;
using RalneLio.Tools.OutlookComponent.Properties;
using GalneVan.Widgets.SysMessagingPreviewList;

namespace RalneLio.Tools.OutlookComponent
{ 
    /// <summary>
    /// Built with the view it serves. Methods named like menu handlers are called by that view and
    /// block in ShowDialog while their worker runs, so control returns to the view only after the
    /// progress dialog closes.
    /// </summary>
    internal class OutlookStyleUIPresenter
    {
        #region -- Class Level Declarations --

        /// <summary>
        /// Static, so it is shared by all instances and replaced by each constructor call; every
        /// catch block in the class writes through it.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;

        /// <summary>
        /// Number of files added, and the index base for the scan worker, which reads
        /// m_FilePaths[AddedFileCnt-1]. For example, after two adds the count is 2 and the worker
        /// scans m_FilePaths[1]. Being static, it is shared across instances while m_FilePaths
        /// belongs to one instance.
        /// </summary>
        private static int AddedFileCnt = 0;

        /// <summary>
        /// Paths of added files in the order they were added; the add handler keeps exact
        /// duplicates out.
        /// </summary>
        List<string> m_FilePaths;
        /// <summary>
        /// Created on the first add and reused for every later scan; its three handlers are
        /// attached only when it is created.
        /// </summary>
        private BackgroundWorker ScanBakGrndWorkr;
        private BackgroundWorker LoadFileBakGrrndWorkr;
        /// <summary>
        /// Progress dialog of the scan in progress; RunWorkerCompleted closes it and sets it to
        /// null, so the next add builds a new one.
        /// </summary>
        private ScanProgressView m_ScanProgressObj;
        /// <summary>
        /// Export progress dialog, created for each export and set to null when the export
        /// completes; the label updaters write to it from the export thread.
        /// </summary>
        private ExportProgressView m_ExpProgressObj;
        /// <summary>
        /// Created on the first export and reused; each run receives its Common.ExportInfo as the
        /// worker argument.
        /// </summary>
        private BackgroundWorker ExportBakGrndWorkr;
        private AddFileView f_AddFileObj;

        private List<string> m_FolderPaths;
        private OutlookStyleUIView OutlookStyleUIObj;

        public delegate void Datagridview(object p_obj);
        public delegate void DisplayCount(int Count);
        public delegate void DisplayCountZero(int Count);
        public delegate void DisplayFirstRow(TORTEZA.SysMessagingItems.Mail p_objMail);
        public delegate void UpdateProcessing();
        public delegate void StopProcessing();
        public delegate void UpdateMailUserControl(DataTable dataTable, MailsViewUserControl mailUserObj);

        public event UpdateMailUserControl OnUpdateMailUserControl;
        /// <summary>
        /// IterateFolder raises OnDisplayCountZero, OnDisplayCount, OnUpdateProcessing and
        /// OnDatagridview on the thread that calls it, and only when a handler is attached.
        /// </summary>
        public event UpdateProcessing OnUpdateProcessing;
        public event StopProcessing OnStopProcessing;
        public event DisplayCount OnDisplayCount;
        public event DisplayCountZero OnDisplayCountZero;
        public event Datagridview OnDatagridview;
        public event DisplayFirstRow OnDisplayFirstRow;

        private System.Threading.ManualResetEvent m_Event = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Passed as the class name in every LogError call and to the logger's constructor.
        /// </summary>
        private const string CLASS_NAME = "OutlookStyleUIPresenter";

        #endregion -- Class Level Declarations --

        #region -- Constructor --

        /// <summary>
        /// The logger is created first so that Init can log a failure; the view is handed to
        /// ViewManager before Init resets the file list.
        /// </summary>
        public OutlookStyleUIPresenter(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            // Must come before any step that can log, because LogObj is static and every catch
            // uses it.
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            OutlookStyleUIObj = p_OutlookStyleUIObj;
            // Store OutlookStyleUIObj in ViewManager so we can access the Object from all views.
            ViewManager.StoreOutlookStyleUiObj(OutlookStyleUIObj);

            Init();
        }

        #endregion -- Constructor --

        #region -- Initialize Function --

        /// <summary>
        /// Starts the instance with an empty path list and sets the shared count back to zero, so
        /// the two agree before the first add.
        /// </summary>
        private void Init()
        {
            try
            {
                AddedFileCnt = 0;
                m_FilePaths = new List<string>();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }

        #endregion -- Initialize Function --
        
        #region -- Scan BackgroundWorker Methods --

        
        /// <summary>
        /// Runs on the worker thread. An exception is logged here instead of being left in e.Error,
        /// so RunWorkerCompleted runs in the same way whether or not the scan failed. Progress
        /// arrives through SetScanProgress, then ReportProgress, then
        /// ScanBakGrndWorkr_ProgressChanged.
        /// </summary>
        private void ScanBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Scans the file added last. With three files added, the count is 3 and the path
                // read is m_FilePaths[2].
                ViewManager.Scan(m_FilePaths[AddedFileCnt-1]);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_DoWork", ex);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync, which is the UI
        /// thread blocked in the add handler's ShowDialog, so the dialog label can be set directly.
        /// </summary>
        private void ScanBakGrndWorkr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // A report of 42 shows as "42%".
                m_ScanProgressObj.LabelProgressPercent = Convert.ToString(e.ProgressPercentage) + "%";
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_ProgressChanged", ex);
            }
        }

        /// <summary>
        /// Closing the dialog ends the modal ShowDialog in addFileToolStripMenuItem_Click, which
        /// then disposes the add-file dialog. The completion message appears only for a scan that
        /// was not stopped.
        /// </summary>
        private void ScanBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Read the stop flag before Close, because the dialog object is released and set
                // to null right after. That null also lets the next added file
                // create a fresh dialog.
                bool l_ScanStopped = m_ScanProgressObj.ScanStopped;
                // Close makes ShowDialog return in addFileToolStripMenuItem_Click.
                m_ScanProgressObj.Close();
                m_ScanProgressObj = null;

                if (!l_ScanStopped)
                {
                    OutlookStyleUIObj.ShowMessage(Common.Message.SCAN_COMPLETE, Choice.OK, IconType.INFORMATION);
                }
                // Runs after both finished and stopped scans, so the trees are expanded in either
                // case.
                OutlookStyleUIObj.ExpandAllTrees();
            
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_RunWorkerCompleted", ex);
            }
        }

        #endregion -- Scan BackgroundWorker Methods --


        #region -- Methods to fetch items to view (whe user selects a folder from folder tree) Methods --

        /// <summary>
        /// Target of the thread-pool callback queued by GetFolderItems, so it runs off the UI
        /// thread. A state object that is not a Folder fails the cast, and the error is logged.
        /// </summary>
        private void GetFldrItems(Object p_FolderObj)
        {
            try
            {
                // The cast is needed because WaitCallback passes its state as object.
                TORTEZA.SysMessagingItems.Folder l_Folder = (TORTEZA.SysMessagingItems.Folder)p_FolderObj;
                ViewManager.GetFolderItems(l_Folder);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetFldrItems", ex);
            }
        }
        #endregion -- Methods to fetch items to view Methods --

        #region -- Method to Read values from Naming Convention XML file. --

        /// <summary>
        /// Returns the Name attribute of each Convention element in the naming-convention file, in
        /// document order. The list is empty when the file does not exist or when decryption or
        /// parsing fails. If an exception occurs partway through the loop, the names already
        /// collected are still returned.
        /// </summary>
        private List<string> GetNamingConvFrmXML()
        {
            List<string> l_LstNameOfConv = new List<string>();
            try
            {
                if (File.Exists(UserInput.NamingConvXMLFilePath))
                {
                    TORTEZA.MailExaminerCommon.FileProtection p_FileProtection = new TORTEZA.MailExaminerCommon.FileProtection();
                    // The file is stored encrypted; DecryptXMLFile returns the XML text, which
                    // LoadXml then parses from a string.
                    string strFileData = p_FileProtection.DecryptXMLFile(UserInput.NamingConvXMLFilePath);
                    XmlDocument XMLDoc = new XmlDocument();
                    // With no resolver set, LoadXml does not fetch external entities or DTDs named
                    // in the document.
                    XMLDoc.XmlResolver = null;
                    XMLDoc.LoadXml(strFileData);
                    XmlNodeList l_XMLNodeList = XMLDoc.GetElementsByTagName("Convention");

                    foreach (System.Xml.XmlNode XMLnode in l_XMLNodeList)
                    {
                        // Elements without a Name attribute are skipped. For example, <Convention
                        // Name="A"/> adds "A", while <Convention/> adds nothing.
                        if (XMLnode != null && XMLnode.Attributes["Name"] != null)
                        {
                            l_LstNameOfConv.Add(XMLnode.Attributes["Name"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetNamingConvFrmXML", ex);
            }
            return l_LstNameOfConv;
        }

        #endregion -- Method to Read values from Naming Convention XML file. --

        #region -- Method to Init UI Controls from Resource file --

        /// <summary>
        /// Creates the shared resource manager, then sets texts in the current
        /// Common.Strings.AppLanguage. Navigation panels get text only when the view shows them;
        /// the menu and view-switch items always get text.
        /// </summary>
        internal void InitializeControlLabelsFromResourceFile()
        {
            try
            {
                // GetType().Namespace is RalneLio.Tools.OutlookComponent, so the resource base
                // name becomes RalneLio.Tools.OutlookComponent.OutlookComponent, looked up in the
                // view's assembly. The manager is stored in Common.ClassObjects for use by other
                // code.
                Common.ClassObjects.ResourceStrManager = new SYSLocalLibrary.ClassResourceManager(this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);

                // Navigation panel
                if (OutlookStyleUIObj.ShowExNavigationMailPanel == true)
                {
                    // A panel that is not shown keeps its current text; only visible panels are
                    // relabeled.
                    OutlookStyleUIObj.NavigationMailPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationCalendarPanel == true)
                {
                    OutlookStyleUIObj.NavigationCalendarPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationContactsPanel)
                {
                    OutlookStyleUIObj.NavigationContactsPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationTasksPanel)
                {
                    OutlookStyleUIObj.NavigationTasksPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationNotesPanel)
                {
                    OutlookStyleUIObj.NavigationNotesPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationJournalPanel)
                {
                    OutlookStyleUIObj.NavigationJournalPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationFolderListPanel)
                {
                    OutlookStyleUIObj.NavigationFolderListPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST", Common.Strings.AppLanguage);
                }

                // OutLook Style View
               
                OutlookStyleUIObj.HelpContentsToolStripMenuItem = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_HELP", Common.Strings.AppLanguage);
                // The menu and view-switch texts are set without any visibility check.
                OutlookStyleUIObj.exitToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXIT", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripDropDownButtonText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW", Common.Strings.AppLanguage);
                OutlookStyleUIObj.horizontalToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL", Common.Strings.AppLanguage);
                OutlookStyleUIObj.verticalToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL", Common.Strings.AppLanguage);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFromResourceFile", ex);
            }
        }

        #endregion -- Method to Init UI Controls from Resource file --

        #region -- Methods to Load Mails on Preview Pane --

        #region -- addFileToolStripMenuItem_Click (To open a msg or pst file) --

        /// <summary>
        /// Shows the add-file dialog. For a new path, the method records it, sets the scan type,
        /// raises the count and fills the progress dialog. It then starts the scan worker and
        /// blocks in the progress dialog until RunWorkerCompleted closes it. The add-file dialog is
        /// disposed after a cancel, after a duplicate, or after the scan ends.
        /// </summary>
        internal void addFileToolStripMenuItem_Click()
        {
            try
            {
                AddFileView l_AddFileObj = new AddFileView();
                l_AddFileObj.ShowDialog();

                // A cancel skips straight to Dispose. Otherwise List.Contains compares the
                // selected path exactly and case-sensitively against the stored paths, so the same
                // file typed with different letter case counts as new.
                if (l_AddFileObj.AddFileCanceled == false)
                {
                    // Check whether the file is already added.  (avoid adding duplicate files)

                    if (m_FilePaths.Contains(l_AddFileObj.SelectedFilePath))
                    {
                        OutlookStyleUIObj.ShowMessage(Common.Message.FILE_ALREADY_ADDED, Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        // The path is appended before the count is raised, so AddedFileCnt-1
                        // indexes this new path when DoWork runs.
                        m_FilePaths.Add(l_AddFileObj.SelectedFilePath);
                       
                        // (Bug #6096) Fix: User files are gone.
                        Common.Scantype = l_AddFileObj.SelectedScanMode;

                        // After this step the count equals the index of the new path plus one;
                        // ScanBakGrndWorkr_DoWork depends on that.
                        AddedFileCnt++;

                        // If quick scan is slected then donot update views at this point. Wait till scan complete.
                        if (Common.Scantype == TORTEZA.MailExaminerCommon.ScanType.DEEPSCAN)
                        {
                            // Update ViewManager list
                            OutlookStyleUIObj.InitializeAllViews();
                        }
                        
                        // Size is shown in whole kilobytes by integer division. For example, 1536
                        // bytes gives "1" and 700 bytes gives "0".
                        FileInfo info = new FileInfo(l_AddFileObj.SelectedFilePath);
                        // Converted with the current culture's date and time format.
                        string CreationDate = Convert.ToString(info.CreationTime);
                        string size = Convert.ToString(info.Length / 1024);
                        // Initialize progress bara
                        if (m_ScanProgressObj == null)
                        {
                            // The dialog is built only when none exists; completion sets the field
                            // back to null, so every scan after the first also gets a new dialog.
                            m_ScanProgressObj = new ScanProgressView(l_AddFileObj.SelectedFilePath);
                        }

                        // The dialog's stop button reports its file path to
                        // m_ScanProgressObj_eStopScanBtnClicked, which passes it on to
                        // ViewManager.StopScan.
                        m_ScanProgressObj.eStopScanBtnClicked += new ScanProgressView.StopScanBtnClicked(m_ScanProgressObj_eStopScanBtnClicked);
                        m_ScanProgressObj.LabelFileCreated = CreationDate;
                        m_ScanProgressObj.LabelSize = size;

                        // The handlers are attached only when the worker is created; the reused
                        // worker keeps them for every later scan.
                        if (ScanBakGrndWorkr == null)
                        {
                            ScanBakGrndWorkr = new BackgroundWorker();

                            // Without this setting, ReportProgress called from SetScanProgress
                            // throws InvalidOperationException.
                            ScanBakGrndWorkr.WorkerReportsProgress = true;

                            ScanBakGrndWorkr.DoWork += new DoWorkEventHandler(ScanBakGrndWorkr_DoWork);
                            ScanBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanBakGrndWorkr_RunWorkerCompleted);
                            ScanBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ScanBakGrndWorkr_ProgressChanged);
                        }
                            // Started before ShowDialog because ShowDialog blocks until
                            // RunWorkerCompleted closes the dialog.
                            ScanBakGrndWorkr.RunWorkerAsync();

                        // Show Progress dialog
                        m_ScanProgressObj.ShowDialog();
                    }
                }
                // Reached after the progress dialog has closed, or at once after a cancel or a
                // duplicate.
                l_AddFileObj.Dispose();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// Called when the stop button is pressed. ViewManager stops the scan of that path, and
        /// RunWorkerCompleted then reads ScanStopped so that no completion message is shown.
        /// </summary>
        void m_ScanProgressObj_eStopScanBtnClicked(string p_FilePath)
        {
            try
            {
                // The dialog supplies the path, so the scan stopped is the one shown in the
                // dialog.
                ViewManager.StopScan(p_FilePath);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_ScanProgressObj_eStopScanBtnClicked", ex);
            }
        }
        #endregion -- addFileToolStripMenuItem_Click (To open a msg or pst file) --

        #endregion -- Methods to Load Mails on Preview Pane  --

        #region -- Methods to Read AppSetting.config --
        /// <summary>
        /// Reads five appSettings keys into Common.Strings in a fixed order. A missing key makes
        /// Settings[key] null, so reading its Value throws; the catch logs the error, keys already
        /// read keep their new values and the keys after it are not read.
        /// </summary>
        internal void ReadAppSettings()
        {
            try
            {
                // ConfigurationUserLevel.None opens the application's own config file, not a
                // per-user file.
                Configuration p_Conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // If Company is absent, none of the five values is set, because the exception ends
                // the method here.
                Common.Strings.Company = p_Conf.AppSettings.Settings["Company"].Value;
                Common.Strings.Product = p_Conf.AppSettings.Settings["Product"].Value;
                Common.Strings.Version = p_Conf.AppSettings.Settings["Version"].Value;
                Common.Strings.ProductWebsite = p_Conf.AppSettings.Settings["ProductWebsite"].Value;
                Common.Strings.ReleaseBuild = p_Conf.AppSettings.Settings["ReleaseBuild"].Value;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
            }
        }
        #endregion -- Methods to Read AppSetting.config --

        #region -- Method to iterate throgh filepaths and store info about items in a table. --
        /// <summary>
        /// Adds one row to dataTable for each top-level .msg file in folderPath, raising the count,
        /// processing and grid events after each row. f_fileCount is the number of files found, not
        /// the number of rows added. A file that fails to read is logged and skipped. The table
        /// must have the columns Image, From, Subject, To, Sent Date, Size(KB) and Tag, or each row
        /// fails.
        /// </summary>
        public void IterateFolder(string folderPath, ref PrinoVex.Gadgets.PagingControl PagingControlViewObj, ref DataTable dataTable, ref int f_fileCount)
        {
            try
            {
                try
                {
                    // If folderPath does not exist, this throws before any file is listed, and the
                    // inner catch logs the error.
                    string[] l_directoryList = Directory.GetDirectories(folderPath);

                    // Code for files

                    string[] filePaths = Directory.GetFiles(folderPath, "*" + ".msg", SearchOption.TopDirectoryOnly);
                    // Set before any row is added, so the caller receives the number of files
                    // found even when some rows fail.
                    f_fileCount = filePaths.Length;

                    // With no .msg files, only OnDisplayCountZero fires, with 0, and the loop
                    // below does nothing.
                    if (f_fileCount == 0)
                    {
                        if (OnDisplayCountZero != null)
                        {
                            OnDisplayCountZero(f_fileCount);
                        }
                    }

                    // Counts the rows added during this call and passes 1, 2, 3 and so on to
                    // OnDisplayCount. It is raised only while a handler is attached.
                    int l_OnDisplayCnt = 0;

                    for (int fileCnt = 0; fileCnt < filePaths.Length; fileCnt++)
                    {
                        try
                        {
                            // A new reader is created for each file.
                            MSGReader l_MSGReaderObj = new MSGReader();
                            // Get the mail item
                            TORTEZA.SysMessagingItems.Mail l_MailObj = null;
                            string filePath = filePaths[fileCnt];
                            l_MailObj = l_MSGReaderObj.getSysMailObj(filePath);

                            // NewRow does not place the row in the table; if any step before
                            // Rows.Add throws, the row is dropped and the file is skipped.
                            DataRow dr = dataTable.NewRow();

                            #region -- Display values according to the distinct properties like bcc, cc, AutoComplete --
                            // Just a placeholder to hold an image on Attachment Column
                            if (l_MailObj.Attachments != null && l_MailObj.Attachments.Count > 0)
                            {
                                // The attachment icon appears only when the mail has at least one
                                // attachment; otherwise the cell holds null.
                                dr["Image"] = Resources.Attachment;
                            }
                            else
                            {
                                dr["Image"] = null;
                            }

                            // The sender's display name is used when present; a null or empty name
                            // falls back to the sender's address.
                            if (!string.IsNullOrEmpty(l_MailObj.SenderName))
                            {
                                dr["From"] = l_MailObj.SenderName;
                            }
                            else
                            {
                                dr["From"] = l_MailObj.SenderEmailAddress;
                            }

                            dr["Subject"] = l_MailObj.Subject;

                            dr["To"] = l_MailObj.To;
                            dr["Sent Date"] = Convert.ToString(l_MailObj.SentOn);

                            // Integer kilobytes, with 0 shown as "1" so that small mails never
                            // read 0 KB. For example, 700 bytes gives "1" and 3000 bytes gives
                            // "2".
                            int l_size = l_MailObj.Size / 1024;
                            if (l_size == 0)
                                dr["Size(KB)"] = "1";
                            else
                                dr["Size(KB)"] = Convert.ToString(l_size);

                            dr["Tag"] = l_MailObj.m_strEMLFilePath; //To get the new path where .msg is saved to get attachments.  

                            #endregion -- Display values according to the distinct properties like bcc, cc, AutoComplete --
                            dataTable.Rows.Add(dr);

                            if (OnDisplayCount != null)
                            {
                                l_OnDisplayCnt++;
                                OnDisplayCount(l_OnDisplayCnt);
                            }

                            #region - Worker preview

                            // Either way, OnUpdateProcessing is raised once for each row added,
                            // starting with the first.
                            if (dataTable.Rows.Count == 1)
                            {
                                if (OnUpdateProcessing != null)
                                {
                                    OnUpdateProcessing();
                                }
                            }
                            else
                            {
                                if (OnUpdateProcessing != null)
                                {
                                    OnUpdateProcessing();
                                }
                            }

                            // The whole table is passed after each row, so the handler sees it
                            // grow one row at a time.
                            if (OnDatagridview != null)
                            {
                                OnDatagridview(dataTable);
                            }
                            #endregion - Worker preview



                        }
                        catch (Exception ex)
                        {
                            // A failure on one file is logged and the loop moves on to the next
                            // file.
                            LogObj.LogError(CLASS_NAME, "IterateFolder", ex);
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogObj.LogError(CLASS_NAME, "IterateFolder", ex);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "IterateFolder", ex);
            }
        }

        #endregion -- Method to iterate throgh filepaths and store info about items in a table. --

        #region -- Method to iterate through EML Files. --
        /// <summary>
        /// Adds rows for the top-level .emlx files and then the .eml files of p_folderPath. The
        /// table is given to the mail view control when it gets its first row, and the control is
        /// refreshed after each row. A failing .emlx file is logged and skipped. An exception while
        /// reading an .eml file ends the method and reaches the caller, and later files are not
        /// processed.
        /// </summary>
        internal void IterateFiles(DataTable p_dataTable, string p_folderPath, ref MailsViewUserControl MailsViewObj)
        {
            string l_CLASSMETHODNAME = "IterateFiles";

            FileInfo[] EMLStreamFiles;
            FileInfo[] EMLFiles;

            // One reader serves every file in both loops.
            EmailProAccess l_EmailProAccessObj = new EmailProAccess();

            TORTEZA.SysMessagingItems.Mail l_MailObj = null;

            DirectoryInfo l_DirectoryInfo = new DirectoryInfo(p_folderPath);

            // Only a folder whose name has no extension part is read. For example, C:\mail\inbox
            // is listed, while C:\mail\box.old has Extension ".old" and produces no rows.
            if (l_DirectoryInfo.Extension.Equals(String.Empty))
            {
                // Only files directly in the folder are listed; subfolders are not searched.
                EMLStreamFiles = l_DirectoryInfo.GetFiles("*.emlx", SearchOption.TopDirectoryOnly);
                EMLFiles = l_DirectoryInfo.GetFiles("*.eml", SearchOption.TopDirectoryOnly);

                // Rows are produced for the .emlx files and then for the .eml files; a folder with
                // only one of the two kinds lists those.
                if (EMLStreamFiles.Length != 0 || EMLFiles.Length != 0)
                {
                    // .emlx rows set Select All, Image, From, Subject, To, Sent and Size(Bytes);
                    // Received and Tag keep the column defaults.
                    foreach (FileInfo l_StreamFile in EMLStreamFiles)
                    {
                        try
                        {
                            l_MailObj = l_EmailProAccessObj.getMailProperties(l_StreamFile.FullName);

                            DataRow dr = p_dataTable.NewRow();
                            // The table must have a Select All column; every row starts unchecked.
                            dr["Select All"] = false; //TO make bulk selection easier.

                            //Set the attachment header icon.
                            if (l_MailObj.Attachments != null && l_MailObj.Attachments.Count > 0)
                            {
                                dr["Image"] = Resources.Attachment;
                            }
                            else
                            {
                                dr["Image"] = null;
                            }

                            dr["From"] = l_MailObj.SenderName;

                            dr["Subject"] = l_MailObj.Subject;

                            //Set the Recepients(To) Column
                            dr["To"] = l_MailObj.To;

                            //Set the sent date
                            dr["Sent"] = Convert.ToString(l_MailObj.SentOn);

                            //Set the size.
                            dr["Size(Bytes)"] = Convert.ToString(l_MailObj.Size);

                            p_dataTable.Rows.Add(dr);

                            // The control receives the table only when its row count reaches 1. If
                            // the table already held rows before this call, this step never
                            // assigns it.
                            if (p_dataTable.Rows.Count == 1)
                            {
                                MailsViewObj.AssignDataTable(p_dataTable);
                            }

                            // Refreshed after every row so the list grows while files are read.
                            MailsViewObj.UpdateMailsViewUserCtrl();
                        }
                        catch (Exception ex)
                        {
                            LogObj.LogError(CLASS_NAME, l_CLASSMETHODNAME, ex);
                        }
                    }// End of Foreach Loop

                    // The outer check ensures at least one list had files; when there are no .eml
                    // files, the method ends after the .emlx rows.
                    if (EMLFiles.Length == 0)
                    {
                        return;
                    }

                    //Handle EML files now
                    foreach (FileInfo l_EML in EMLFiles)
                    {
                        // This loop has no per-file catch, so one failing file stops the remaining
                        // .eml files.
                        l_MailObj = l_EmailProAccessObj.getMailProperties(l_EML.FullName);

                        DataRow dr = p_dataTable.NewRow();
                        dr["Select All"] = false; //TO make bulk selection easier.

                        //Set the attachment header icon.
                        if (l_MailObj.Attachments != null && l_MailObj.Attachments.Count > 0)
                        {
                            dr["Image"] = Resources.Attachment;
                        }
                        else
                        {
                            dr["Image"] = null;
                        }

                        dr["From"] = l_MailObj.SenderName;
                        dr["Subject"] = l_MailObj.Subject;
                        dr["To"] = l_MailObj.To;
                        dr["Sent"] = Convert.ToString(l_MailObj.SentOn);
                        dr["Received"] = Convert.ToString(l_MailObj.ReceivedDateTime);
                        dr["Size(Bytes)"] = Convert.ToString(l_MailObj.Size);
                        dr["Tag"] = l_MailObj.m_strEMLFilePath; //To get the new path where .msg is saved to get attachments.  

                        p_dataTable.Rows.Add(dr);

                        if (p_dataTable.Rows.Count == 1)
                        {
                            MailsViewObj.AssignDataTable(p_dataTable);
                        }

                        MailsViewObj.UpdateMailsViewUserCtrl();
                    }
                }
            }
        }
        #endregion -- Method to iterate through EML Files. --

        #region -- Method to Create app data folders --

        /// <summary>
        /// Creates the application folder under the user's roaming application data, plus the temp
        /// folder and the temp mail folder when they are missing, and stores the application folder
        /// path in Common.Strings.AppDirPath.
        /// </summary>
        internal bool CreateAppDir()
        {
            bool p_boolAppDir = false;

            try
            {
                // Create Appliation folder for Mail Examiner
                string l_AppFolderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserInput.AppDirname);

                if (!Directory.Exists(l_AppFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(l_AppFolderPath);
                        // The temp folder is also created here; the later check covers an
                        // application folder that exists without a temp folder.
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
                    }
                }

                // Stored even when creating the folder failed, because the inner catch only logs.
                Common.Strings.AppDirPath = l_AppFolderPath;

                #region -- Temp folder to copy mail to (in case of EML) --

                // The temp folder gets its own check, since an application folder that already
                // exists skips the block above.
                if (!Directory.Exists(UserInput.TempFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
                    }
                }

                // This step has no catch of its own; a failure here goes to the outer catch after
                // the earlier folders are already created.
                if (!Directory.Exists(UserInput.TempMailPath))
                {
                    Directory.CreateDirectory(UserInput.TempMailPath);
                }
                #endregion -- Temp folder to copy mail to (in case of EML) --
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
            }
            return p_boolAppDir;
        }
        #endregion -- Method to Create app data folders --

        #region -- SetScanProgress method (To set scan progress.) --
        /// <summary>
        /// Passes a percentage to the scan worker, which raises ProgressChanged to update the
        /// dialog. Before the first add the worker is null and the call does nothing.
        /// </summary>
        internal void SetScanProgress(int p_Percent)
        {
            try
            {
                if (ScanBakGrndWorkr != null)
                {
                    ScanBakGrndWorkr.ReportProgress(p_Percent);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "SetScanProgress", ex);
            }
        }
        #endregion -- SetScanProgress method (To set scan progress.) --

        #region -- GetFolderItems method --

        /// <summary>
        /// Returns at once; GetFldrItems then runs on a thread-pool thread, so
        /// ViewManager.GetFolderItems does not run on the UI thread.
        /// </summary>
        internal void GetFolderItems(object p_FolderObj)
        {
            try
            {
                // The folder object travels as the WaitCallback state and is cast back in
                // GetFldrItems.
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetFldrItems), p_FolderObj);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderItems", ex);
            }
        }
        #endregion -- GetFolderItems method --

        #region -- SelectMailFolder Methods (when user selects a folder in mail view) Methods --
        /// <summary>
        /// Passes the node's folder and the selection flag to ViewManager. A null node is logged
        /// and ignored.
        /// </summary>
        internal void SelectMailFolder(Common.NodeInfo p_NdInfoObj, bool p_SelectValue)
        {
            try
            {
                // A null p_NdInfoObj is logged with a text message rather than an exception, and
                // the method returns.
                if (p_NdInfoObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "SelectFolder", "NodeTag is null");
                    return;
                }
                // Fldr must hold a Folder; any other object fails the cast, and the error is
                // logged.
                ViewManager.AddFolderIdToSelectedList((TORTEZA.SysMessagingItems.Folder)p_NdInfoObj.Fldr, p_SelectValue);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "SelectFolder", ex);
            }
        }

        #endregion -- SelectMailFolder Methods (when user selects a folder in mail view) Methods --
        #region -- exportToolStripMenuItem_Click method (Export mails to PST, MSG, EML or PDF) --

        /// <summary>
        /// Exports are refused in the demo version. Otherwise the method loads the naming
        /// conventions into the options dialog, turns the chosen type and destination into a
        /// Common.ExportInfo, and runs the export on a worker. It blocks in the progress dialog
        /// until completion closes it; a cancel returns before any worker starts.
        /// </summary>
        internal void exportToolStripMenuItem_Click(object p_Item)
        {
            try
            {
                // Stops before any dialog is shown.
                if (Common.IsDemoVersion == true)
                {
                    OutlookStyleUIObj.ShowMessage(Common.Message.DEMO_VERSION, Choice.OK, IconType.INFORMATION);
                    return;
                }
                // An empty list leaves the dialog's naming-convention combo box with no entries.
                List<string> p_LstNameOfConv = GetNamingConvFrmXML();

                ExportOptionView l_ExpOptObj = new ExportOptionView();
                l_ExpOptObj.AddNamingConvToComboBox(p_LstNameOfConv);
                // Modal; the choices are read after it closes.
                l_ExpOptObj.ShowDialog();

                // A cancel returns before any ExportInfo is built or any worker is started.
                if (l_ExpOptObj.ExportCanceled)
                {
                    // A cancelled dialog is disposed here. On the export path it is disposed once
                    // its choices are read.
                    l_ExpOptObj.Dispose();
                    l_ExpOptObj = null;
                    return;
                }
                // Set Export Infomation
                Common.ExportInfo l_ExpInfoObj = new Common.ExportInfo();

                // A PST export writes one file, so the path is split into parts. For example,
                // D:\out\mail.pst gives the file name "mail" and the folder "D:\out".
                if (l_ExpOptObj.ExpType == Common.ExportType.PST)
                {
                    l_ExpInfoObj.WriterName = "PST";
                    l_ExpInfoObj.ExpType = Common.ExportType.PST;
                    l_ExpInfoObj.DestFilePath = l_ExpOptObj.DestPath;
                    l_ExpInfoObj.DestFileNameWithOutExt = Path.GetFileNameWithoutExtension(l_ExpOptObj.DestPath);
                    l_ExpInfoObj.DestFolderPath = Path.GetDirectoryName(l_ExpOptObj.DestPath);
                }
                else if (l_ExpOptObj.ExpType == Common.ExportType.MSG)
                {
                    // Folder-based exports (MSG, and likewise EML and PDF) leave the file fields
                    // empty and carry the naming convention chosen in the dialog.
                    l_ExpInfoObj.WriterName = "MSG";
                    l_ExpInfoObj.ExpType = Common.ExportType.MSG;
                    l_ExpInfoObj.DestFilePath = "";
                    l_ExpInfoObj.DestFileNameWithOutExt = "";
                    l_ExpInfoObj.DestFolderPath = l_ExpOptObj.DestPath;
                    l_ExpInfoObj.NameConv = l_ExpOptObj.NameConv;
                }
                else if (l_ExpOptObj.ExpType == Common.ExportType.EML)
                {
                    l_ExpInfoObj.WriterName = "EML";
                    l_ExpInfoObj.ExpType = Common.ExportType.EML;
                    l_ExpInfoObj.DestFilePath = "";
                    l_ExpInfoObj.DestFileNameWithOutExt = "";
                    l_ExpInfoObj.DestFolderPath = l_ExpOptObj.DestPath;
                    l_ExpInfoObj.NameConv = l_ExpOptObj.NameConv;
                }
                else if (l_ExpOptObj.ExpType == Common.ExportType.PDF)
                {
                    l_ExpInfoObj.WriterName = "PDF";
                    l_ExpInfoObj.ExpType = Common.ExportType.PDF;
                    l_ExpInfoObj.DestFilePath = "";
                    l_ExpInfoObj.DestFileNameWithOutExt = "";
                    l_ExpInfoObj.DestFolderPath = l_ExpOptObj.DestPath;
                    l_ExpInfoObj.NameConv = l_ExpOptObj.NameConv;
                }
                // Disposed only after all of its choices have been copied into l_ExpInfoObj.
                l_ExpOptObj.Dispose();

                // With a null item, ExportItem keeps its default value.
                if (p_Item != null)
                {
                    // Set p_Item obj to know which item is selected in outlook style UI.
                    l_ExpInfoObj.ExportItem = p_Item;
                }

                // Progress foem for export
                m_ExpProgressObj = new ExportProgressView();
                // The stop button sets ViewManager.m_ExpStopFlag through
                // m_ExpProgressObj_eExportStopBtnClicked.
                m_ExpProgressObj.eExportStopBtnClicked += new ExportProgressView.ExportStopBtnClicked(m_ExpProgressObj_eExportStopBtnClicked);

                // Start Export in BackGround worker thread
                if (ExportBakGrndWorkr == null)
                {
                    // Handlers are attached only when the worker is created, so reuse does not add
                    // them again.
                    ExportBakGrndWorkr = new BackgroundWorker();
                    ExportBakGrndWorkr.DoWork += new DoWorkEventHandler(ExportBakGrndWorkr_DoWork);
                    ExportBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ExportBakGrndWorkr_RunWorkerCompleted);
                }
                // The ExportInfo is read back from e.Argument in DoWork. The worker starts before
                // ShowDialog because ShowDialog blocks until RunWorkerCompleted closes the dialog.
                ExportBakGrndWorkr.RunWorkerAsync(l_ExpInfoObj);

                // Show Progress dialog for Export
                m_ExpProgressObj.ShowDialog();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", ex);
            }
        }

        #region -- f_ExpOptView_m_evtChkIfMailSelExp method --
        private bool f_ExpOptView_m_evtChkIfMailSelExp()
        {
            return ViewManager.m_MailFolderSelected;
        }
        #endregion -- f_ExpOptView_m_evtChkIfMailSelExp method --

        #region -- UpdateFolderNmInExpPrg method --
        /// <summary>
        /// Its signature fits both label updaters, so each one can re-invoke itself on the dialog's
        /// thread.
        /// </summary>
        delegate void UpdateExpPrg(string p_Value);
        /// <summary>
        /// Called during an export from a thread other than the UI thread. Invoke runs this method
        /// again on the dialog's thread and waits for it; on that second call InvokeRequired is
        /// false and the label is set. It does nothing when no export dialog exists.
        /// </summary>
        internal void UpdateFolderNmInExpPrg(string p_StrFolderNm)
        {
            try
            {
                if (m_ExpProgressObj != null)
                {
                    // InvokeRequired is true when this runs on a thread other than the one that
                    // created the dialog.
                    if (m_ExpProgressObj.InvokeRequired)
                    {
                        UpdateExpPrg l_UpdateExp = new UpdateExpPrg(UpdateFolderNmInExpPrg);
                        m_ExpProgressObj.Invoke(l_UpdateExp, p_StrFolderNm);
                    }
                    else
                        m_ExpProgressObj.sysLabel_FolderNameText = p_StrFolderNm;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", ex);
            }
        }
        #endregion -- UpdateFolderNmInExpPrg method --

        #region -- UpdateItemCntInExpPrg method --
        /// <summary>
        /// Uses the same pattern as UpdateFolderNmInExpPrg. When m_ExpProgressObj is null, the
        /// exception raised is caught and logged.
        /// </summary>
        internal void UpdateItemCntInExpPrg(string p_ItemCnt)
        {
            try
            {
                // Invoke blocks the caller until the count label has been set on the dialog's
                // thread.
                if (m_ExpProgressObj.InvokeRequired)
                {
                    UpdateExpPrg l_UpdateExp = new UpdateExpPrg(UpdateItemCntInExpPrg);
                    m_ExpProgressObj.Invoke(l_UpdateExp, p_ItemCnt);
                }
                else
                    m_ExpProgressObj.sysLabel_ItemCountText = p_ItemCnt;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "UpdateItemCntInExpPrg", ex);
            }
        }
        #endregion -- UpdateItemCntInExpPrg method --

        #region -- m_ExpProgressObj_eExportStopBtnClicked method --
        /// <summary>
        /// Only raises the shared stop flag; the export code in ViewManager checks it, and
        /// RunWorkerCompleted clears it.
        /// </summary>
        private void m_ExpProgressObj_eExportStopBtnClicked()
        {
            try
            {
                // Remains true until ExportBakGrndWorkr_RunWorkerCompleted resets it.
                ViewManager.m_ExpStopFlag = true;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_ExpProgressObj_eExportStopBtnClicked", ex);
            }
        }
        #endregion -- m_ExpProgressObj_eExportStopBtnClicked method --

        /// <summary>
        /// Reads the dialog's stopped state, resets both ViewManager flags so the next export
        /// starts from false, then closes the dialog, which ends ShowDialog in
        /// exportToolStripMenuItem_Click.
        /// </summary>
        private void ExportBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Read before the dialog is released. When the user stopped the export, no
                // completion message is shown.
                bool l_ExportStopped = m_ExpProgressObj.m_ExportStopped;
                // Set to true in DoWork, so the flag is true exactly while an export runs.
                ViewManager.ExportFlag = false;
                ViewManager.m_ExpStopFlag = false;
                // Closing makes the modal ShowDialog return in exportToolStripMenuItem_Click.
                m_ExpProgressObj.Close();
                m_ExpProgressObj = null;

                if (!l_ExportStopped)
                {
                    OutlookStyleUIObj.ShowMessage(Common.Message.EXPORT_COMPLETE, Choice.OK, IconType.INFORMATION);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_RunWorkerCompleted", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Exceptions are logged here, so RunWorkerCompleted still
        /// closes the dialog and resets the flags.
        /// </summary>
        private void ExportBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Common.ExportInfo l_ItemInfo = (Common.ExportInfo)e.Argument;
                // Set before Export starts and cleared in RunWorkerCompleted.
                ViewManager.ExportFlag = true;
                ViewManager.Export(l_ItemInfo);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_DoWork", ex);
            }
        }
        #endregion -- exportToolStripMenuItem_Click method --

        #region -- Remove deleted file info from the resources. --

        /// <summary>
        /// Forgets a removed file here and in ViewManager. The scan worker indexes m_FilePaths with
        /// AddedFileCnt-1, so the count is lowered along with the list. For example, with A and B
        /// added, removing A leaves [B] with count 1; adding C then gives [B, C] with count 2, and
        /// C is scanned.
        /// </summary>
        internal void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            try
            {
                // Remove runs only for a path that is present.
                if ((m_FilePaths != null) && (m_FilePaths.Contains(p_FilePath)))
                {
                    m_FilePaths.Remove(p_FilePath);
                }
                // Lowered to keep pace with the list, so the next add still indexes its own path.
                AddedFileCnt--;
                // ViewManager drops its own data for the same path.
                ViewManager.RemoveFileInfoFrmDtStruct(p_FilePath);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", ex);
            }
        }

        #endregion -- Remove deleted file info from the resources. --

        #region -- Menu View tool strip Methods --

        /// <summary>
        /// Passes the view name and checked state on to ViewManager.CheckCKBox.
        /// </summary>
        internal void CheckCkBox(string p_strView, bool p_checked)
        {
            try
            {
                ViewManager.CheckCKBox(p_strView, p_checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }



        #endregion -- Menu View tool strip Methods --

        #region -- f_MailViewObj_DT_BD_FillNotes_CheckState here --

        /// <summary>
        /// Passes the view name and checked state to ViewManager for storage.
        /// </summary>
        internal void StoreCkBoxValue(string p_strView, bool p_Checked)
        {
            try
            {
                ViewManager.StoreCkBoxValue(p_strView, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CheckCkBoxAfterAssignDT", ex);
            }

        }

        #endregion -- f_MailViewObj_DT_BD_FillNotes_CheckState here --
    }   
}
