/*
 * Runs the main window of a message viewer. The window has a disk folder tree on the left, a paged
 * message grid above a preview pane on the right, seven navigation trees (mail, calendar,
 * contacts, tasks, notes, journal and a combined folder list) and a status strip with a progress
 * bar. Choosing a disk folder clears the shared DataTable and starts a background worker, which
 * has the presenter fill that table. Each progress report refreshes the grid, and when the worker
 * finishes the selected row is previewed. The trees are built from NodeInfo objects in levels:
 * file root, then mailbox, then folders. Each node is keyed by Name, so lookups by file path and
 * folder id find the same folder in every tree. Select and check events pass view names and check
 * states to the presenter. The constructor must run InitializeComponent before init, because init
 * creates the presenter, paging grid and preview that later handlers use; closing asks for
 * confirmation, deletes temporary folders and ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;
using CG.Controls.NavigationBar;
using static RalneLio.Tools.OutlookComponent.Common;
using Logger;
using LogicNP.FolderViewControl;
using System.Resources;
using MailExaminer;
using MailExaminer.Classes;
using RalneLio.Tools.OutlookComponent.Classes;
using RalneLio.Tools.OutlookComponent.View;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysMenuStrip;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysProgressBar;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysTreeView;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using PrinoVex.Gadgets;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using Folder = TORTEZA.SysMessagingItems.Folder;
using FolderID = TORTEZA.SysMessagingItems.FolderID;
using Mail = TORTEZA.SysMessagingItems.Mail;
using Application = System.Windows.Forms.Application;

namespace RalneLio.Tools.OutlookComponent
{
    public partial class OutlookStyleUIView : MVPWinFormView
    {
        /// <summary>
        /// Passed as the first argument of every LogError call in this class, so entries give
        /// "OutlookStyleUI" as the source even after init replaces the logger with one named
        /// "OutlookComponent". The method names in those calls are literal strings, so renaming a
        /// method does not change what is logged for it.
        /// </summary>
        private const String CLASS_NAME = "OutlookStyleUI";
        private IContainer components;
        /// <summary>
        /// Outer splitter of the body. Panel1 holds the disk folder tree and Panel2 holds the inner
        /// splitter. While the user drags, its SplitterMoving handler raises Panel2MinSize to half
        /// the body width, so the grid and preview side cannot be squeezed below that.
        /// </summary>
        private NonFlickerSplitContainer nonFlickerSplitContainer_Navigate;
        /// <summary>
        /// Inner splitter: Panel1 shows the message grid page control and Panel2 the preview
        /// control. The Horizontal and Vertical menu items switch its orientation. LoadView reaches
        /// its panes through the ViewContainer strings "nonFlickerSplitContainer.Panel1" and
        /// "nonFlickerSplitContainer.Panel2", so those exact strings must stay in step with the
        /// attributes callers pass.
        /// </summary>
        private NonFlickerSplitContainer nonFlickerSplitContainer;
        private ToolStripMenuItem fileToolStripMenuItem;
        /// <summary>
        /// Hidden at design time together with sysLabel_Percent. ShowProgress toggles both at once,
        /// and ScanProgress writes the same value into the bar and into the label text.
        /// </summary>
        private SysProgressBar sysProgressBar;
        private SysTableLayoutPanel tableLayoutPanel_Main;
        private SysPanel panel_Top;
        private SysPanel panel_Body;
        private SysMenuStrip menuStrip;
        private SysLabel sysLabel_Percent;
        private SysTableLayoutPanel sysTableLayoutPanel_Top;
        private SysPanel sysPanel_Views;
        private SysTableLayoutPanel sysTableLayoutPanel_Views;
        private GalneVan.Tools.PrinoVexToolStrip.PrinoVexToolStrip prinoVexToolStrip_Views;
        private ToolStripDropDownButton toolStripDropDownButton;
        private ToolStripMenuItem horizontalToolStripMenuItem;
        private ToolStripMenuItem verticalToolStripMenuItem;
        private SysLabel sysLabel_Status;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutUsToolStripMenuItem;
        private ToolStripMenuItem helpContentsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem activateToolStripMenuItem;
        public SysPanel sysPanel_Taskbar;
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Tree of disk folders in the left pane; choosing a folder in it starts a scan of that
        /// folder. It is disabled while each scan runs and enabled again in RunWorkerCompleted, so
        /// only one scan is started at a time.
        /// </summary>
        private FolderView folderView1;
        private ToolStripButton toolStripButtonUpgradeToPro;
        /// <summary>
        /// Created on the first folder choice rather than by the designer, and reused for later
        /// scans. DoWork runs on a pool thread. ProgressChanged and RunWorkerCompleted are raised
        /// through the synchronization context that was current when RunWorkerAsync was called from
        /// the UI thread, so they may touch controls directly. OnDisplayCount reports through this
        /// worker, so the presenter can report counts only after a scan has been started.
        /// </summary>
        private BackgroundWorker ScanFileBakGrndWorkr;

        private ManualResetEvent manualResetEvent;

        /// <summary>
        /// Paging grid built in init over m_datatable with 50 rows per page. It is passed by
        /// reference to IterateFolder on the worker thread, and the DataGrid_ handlers in this
        /// class read its grid columns.
        /// </summary>
        private PrinoVex.Gadgets.PagingControl f_objPageCntrl;
        /// <summary>
        /// Page control that is actually shown in the inner Panel1. It is created on the first
        /// folder choice and bound to the same m_datatable. Handlers that use it, such as
        /// OnDisplayCountZero, ProgressChanged and the row preview handlers, depend on that first
        /// choice having happened.
        /// </summary>
        private View.PageControl m_objPageCtrl;
        /// <summary>
        /// One table is shared by both page controls and by the scan. Each folder choice clears it
        /// in place instead of creating a new one, so grids bound to it earlier keep showing live
        /// data. IterateFolder receives it by reference, however, and can assign a different table.
        /// </summary>
        private DataTable m_datatable;
        private String m_Count;

        /// <summary>
        /// Static, so one logger is shared by every instance of this form and by the static
        /// AddImageToDataGridViewColumnHeader. A second form runs the constructor and init again
        /// and replaces the logger for all instances.
        /// </summary>
        private static ExceptionLogger LogObj;
        /// <summary>
        /// Static, so the mail list control built by OnUpdateMailUserControl is shared by every
        /// instance of this form; each presenter update replaces it with a new control built from
        /// the table it is given.
        /// </summary>
        private static MailsViewUserControl MailsViewObj;

        /// <summary>
        /// Created in init, with this view passed in. Nearly every handler calls it without a null
        /// test, so if init fails before the presenter is assigned, those handlers throw and log
        /// instead of acting.
        /// </summary>
        private OutlookStyleUIPresenter OutlookStyleUIPresenterObj;
        /// <summary>
        /// Switches the list view and the detail view by a pair of view names. The navigation bar
        /// click, the Folder List selection and InitializeAllViews all go through it.
        /// </summary>
        private NavigatorPresenter NavigatorViewPresenterObj;
        /// <summary>
        /// Created in init, and created again in Load if it is still null, so Load can fill it even
        /// when init stopped early. Its images are added in Load under keys from Strings.IconKeys.
        /// </summary>
        private ImageList m_ImgLst;
        /// <summary>
        /// A single field shared by all seven trees. Once a file or mailbox check in any tree sets
        /// it, folder checks in every tree cascade to their children in ProcessAfterCheck.
        /// </summary>
        private bool m_AffectChildNodes;
        /// <summary>
        /// Message now shown in the preview. OnDisplayFirstRow and MailsViewObj_eGetMailObject each
        /// replace it, and sysMailPreObj_OnRequestItem searches its attachments when the preview
        /// asks for one.
        /// </summary>
        private Mail MailObj;
        private bool flag;
        private int m_intCnt;
        /// <summary>
        /// Preview tab control created in init from the static preview paths. Load places it in the
        /// inner Panel2, each folder choice adds it there again, and its processing events disable
        /// and re-enable it while it loads an item.
        /// </summary>
        private SysMailPreviewTabControl sysMailPreObj;
        /// <summary>
        /// Path of the last chosen disk folder. It is written on the UI thread just before
        /// RunWorkerAsync and read by DoWork on the worker thread. The folder tree stays disabled
        /// during a scan, and that tree's handler is the only place that writes this path, so the
        /// path stays the same for the whole scan.
        /// </summary>
        private String m_strFolderPath;
        /// <summary>
        /// The Name strings of this bar's panels, such as "exNavigationPanel_Mail", decide which
        /// tree a right click, the Close item and a panel click act on. Those names must match the
        /// switch cases that test SelectedPanel.Name.
        /// </summary>
        public ExNavigationBar exNavigationBar;
        public ExNavigationPanel exNavigationPanel_Mail;
        public ExNavigationPanel exNavigationPanel_Calendar;
        public ExNavigationPanel exNavigationPanel_Contacts;
        public ExNavigationPanel exNavigationPanel_Notes;
        public ExNavigationPanel exNavigationPanel_Tasks;
        public ExNavigationPanel exNavigationPanel_Journal;
        public ExNavigationPanel exNavigationPanel_FolderList;
        /// <summary>
        /// All seven trees carry the same file roots and mailbox nodes, and each folder appears in
        /// the tree for its type and in the Folder List. Node Name is the lookup key: the file path
        /// for roots, the mailbox unique id for mailboxes, and the trimmed unique folder id for
        /// folders.
        /// </summary>
        private SysTreeView sysTreeView_Mails;
        private SysTreeView sysTreeView_Calendar;
        private SysTreeView sysTreeView_Contacts;
        private SysTreeView sysTreeView_Tasks;
        private SysTreeView sysTreeView_Notes;
        private SysTreeView sysTreeView_Journal;
        private SysTreeView sysTreeView_FolderList;
        /// <summary>
        /// Disposes the designer's component container, if there is one, and then lets the base
        /// form release its own resources, including the child controls in its Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. A main table has three rows: 51 pixels for the menu and view
        /// bar, the rest for the body, and 25 pixels for the status strip. The body holds the outer
        /// splitter, with the folder tree 194 pixels wide on the left, and the inner splitter with
        /// the grid over the preview. Layout is suspended on every container before its properties
        /// are set and resumed at the end, so the many changes cause one layout pass rather than
        /// one per property.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(OutlookStyleUIView));
            this.tableLayoutPanel_Main = new SysTableLayoutPanel();
            this.panel_Body = new SysPanel();
            this.nonFlickerSplitContainer_Navigate = new NonFlickerSplitContainer();
            this.folderView1 = new LogicNP.FolderViewControl.FolderView();
            this.nonFlickerSplitContainer = new NonFlickerSplitContainer();
            this.sysPanel_Taskbar = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Status = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_Percent = new GalneVan.Tools.SysButton.SysLabel();
            this.sysProgressBar = new GalneVan.Tools.SysProgressBar.SysProgressBar();
            this.sysTableLayoutPanel_Top = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.panel_Top = new GalneVan.Tools.SysPanel.SysPanel();
            this.menuStrip = new GalneVan.Tools.SysMenuStrip.SysMenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sysTableLayoutPanel_Views = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Views = new GalneVan.Tools.SysPanel.SysPanel();
            this.prinoVexToolStrip_Views = new GalneVan.Tools.PrinoVexToolStrip.PrinoVexToolStrip();
            this.toolStripButtonUpgradeToPro = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.horizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Body.SuspendLayout();
            this.nonFlickerSplitContainer_Navigate.Panel1.SuspendLayout();
            this.nonFlickerSplitContainer_Navigate.Panel2.SuspendLayout();
            this.nonFlickerSplitContainer_Navigate.SuspendLayout();
            this.nonFlickerSplitContainer.SuspendLayout();
            this.sysPanel_Taskbar.SuspendLayout();
            this.sysTableLayoutPanel_Top.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.sysTableLayoutPanel_Views.SuspendLayout();
            this.sysPanel_Views.SuspendLayout();
            this.prinoVexToolStrip_Views.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Body, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.sysPanel_Taskbar, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.sysTableLayoutPanel_Top, 0, 0);
            this.tableLayoutPanel_Main.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 51F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel_Main.Size = new Size(882, 552);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // panel_Body
            // 
            this.panel_Body.BackColor = Color.FromArgb(191, 219, 255);
            this.panel_Body.Controls.Add(this.nonFlickerSplitContainer_Navigate);
            this.panel_Body.Dock = DockStyle.Fill;
            this.panel_Body.DoubleBuffer = false;
            this.panel_Body.IsCurledEdge = false;
            this.panel_Body.Location = new Point(0, 51);
            this.panel_Body.Margin = new Padding(0);
            this.panel_Body.Name = "panel_Body";
            this.panel_Body.PanelBorderColor = SysPanel.MyEnum.Default;
            this.panel_Body.Size = new Size(882, 476);
            this.panel_Body.TabIndex = 1;
            // 
            // nonFlickerSplitContainer_Navigate
            // 
            this.nonFlickerSplitContainer_Navigate.Dock = DockStyle.Fill;
            this.nonFlickerSplitContainer_Navigate.Location = new Point(0, 0);
            this.nonFlickerSplitContainer_Navigate.Name = "nonFlickerSplitContainer_Navigate";
            // 
            // nonFlickerSplitContainer_Navigate.Panel1
            // 
            this.nonFlickerSplitContainer_Navigate.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.nonFlickerSplitContainer_Navigate.Panel1.Controls.Add(this.folderView1);
            // 
            // nonFlickerSplitContainer_Navigate.Panel2
            // 
            this.nonFlickerSplitContainer_Navigate.Panel2.Controls.Add(this.nonFlickerSplitContainer);
            this.nonFlickerSplitContainer_Navigate.Size = new Size(882, 476);
            this.nonFlickerSplitContainer_Navigate.SplitterDistance = 194;
            this.nonFlickerSplitContainer_Navigate.TabIndex = 0;
            this.nonFlickerSplitContainer_Navigate.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.nonFlickerSplitContainer_Navigate_SplitterMoving);
            // 
            // folderView1
            // 
            this.folderView1.AllowNodeRenaming = false;
            this.folderView1.Dock = DockStyle.Fill;
            this.folderView1.Location = new Point(0, 0);
            this.folderView1.Margin = new Padding(0);
            this.folderView1.Name = "folderView1";
            this.folderView1.ShowContextMenus = false;
            this.folderView1.Size = new Size(194, 476);
            this.folderView1.TabIndex = 0;
            this.folderView1.Text = "folderView1";
            this.folderView1.AfterSelect += this.folderView1_AfterSelect;
            // 
            // nonFlickerSplitContainer
            // 
            this.nonFlickerSplitContainer.Dock = DockStyle.Fill;
            this.nonFlickerSplitContainer.Location = new Point(0, 0);
            this.nonFlickerSplitContainer.Name = "nonFlickerSplitContainer";
            this.nonFlickerSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // nonFlickerSplitContainer.Panel1
            // 
            this.nonFlickerSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
            this.nonFlickerSplitContainer.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.nonFlickerSplitContainer_Panel1_Paint);
            // 
            // nonFlickerSplitContainer.Panel2
            // 
            this.nonFlickerSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.nonFlickerSplitContainer.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.nonFlickerSplitContainer.Size = new Size(684, 476);
            this.nonFlickerSplitContainer.SplitterDistance = 299;
            this.nonFlickerSplitContainer.TabIndex = 0;
            // 
            // sysPanel_Taskbar
            // 
            this.sysPanel_Taskbar.BackColor = Color.FromArgb(191, 219, 255);
            this.sysPanel_Taskbar.Controls.Add(this.sysLabel_Status);
            this.sysPanel_Taskbar.Controls.Add(this.sysLabel_Percent);
            this.sysPanel_Taskbar.Controls.Add(this.sysProgressBar);
            this.sysPanel_Taskbar.Dock = DockStyle.Fill;
            this.sysPanel_Taskbar.DoubleBuffer = false;
            this.sysPanel_Taskbar.IsCurledEdge = false;
            this.sysPanel_Taskbar.Location = new Point(0, 527);
            this.sysPanel_Taskbar.Margin = new Padding(0);
            this.sysPanel_Taskbar.Name = "sysPanel_Taskbar";
            this.sysPanel_Taskbar.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanel_Taskbar.Size = new Size(882, 25);
            this.sysPanel_Taskbar.TabIndex = 2;
            this.sysPanel_Taskbar.Paint += new System.Windows.Forms.PaintEventHandler(this.sysPanel_Taskbar_Paint);
            // 
            // sysLabel_Status
            // 
            this.sysLabel_Status.AutoSize = true;
            this.sysLabel_Status.ForeColor = Color.FromArgb(0, 0, 153);
            this.sysLabel_Status.Location = new Point(6, 5);
            this.sysLabel_Status.Name = "sysLabel_Status";
            this.sysLabel_Status.Size = new Size(0, 15);
            this.sysLabel_Status.TabIndex = 2;
            // 
            // sysLabel_Percent
            // 
            this.sysLabel_Percent.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.sysLabel_Percent.AutoSize = true;
            this.sysLabel_Percent.Location = new Point(845, 5);
            this.sysLabel_Percent.Name = "sysLabel_Percent";
            this.sysLabel_Percent.Size = new Size(0, 15);
            this.sysLabel_Percent.TabIndex = 1;
            this.sysLabel_Percent.Visible = false;
            // 
            // sysProgressBar
            // 
            this.sysProgressBar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.sysProgressBar.ForeColor = Color.Chartreuse;
            this.sysProgressBar.Location = new Point(664, 1);
            this.sysProgressBar.Margin = new Padding(0);
            this.sysProgressBar.Name = "sysProgressBar";
            this.sysProgressBar.Size = new Size(175, 23);
            this.sysProgressBar.TabIndex = 0;
            this.sysProgressBar.Visible = false;
            // 
            // sysTableLayoutPanel_Top
            // 
            this.sysTableLayoutPanel_Top.ColumnCount = 1;
            this.sysTableLayoutPanel_Top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Top.Controls.Add(this.panel_Top, 0, 0);
            this.sysTableLayoutPanel_Top.Controls.Add(this.sysTableLayoutPanel_Views, 0, 1);
            this.sysTableLayoutPanel_Top.Dock = DockStyle.Fill;
            this.sysTableLayoutPanel_Top.Location = new Point(0, 0);
            this.sysTableLayoutPanel_Top.Margin = new Padding(0);
            this.sysTableLayoutPanel_Top.Name = "sysTableLayoutPanel_Top";
            this.sysTableLayoutPanel_Top.RowCount = 2;
            this.sysTableLayoutPanel_Top.RowStyles.Add(new RowStyle(SizeType.Percent, 48.93617F));
            this.sysTableLayoutPanel_Top.RowStyles.Add(new RowStyle(SizeType.Percent, 51.06383F));
            this.sysTableLayoutPanel_Top.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.sysTableLayoutPanel_Top.Size = new Size(882, 51);
            this.sysTableLayoutPanel_Top.TabIndex = 3;
            // 
            // panel_Top
            // 
            this.panel_Top.BackColor = Color.FromArgb(191, 219, 255);
            this.panel_Top.Controls.Add(this.menuStrip);
            this.panel_Top.Dock = DockStyle.Fill;
            this.panel_Top.DoubleBuffer = false;
            this.panel_Top.IsCurledEdge = false;
            this.panel_Top.Location = new Point(0, 0);
            this.panel_Top.Margin = new Padding(0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.PanelBorderColor = SysPanel.MyEnum.Default;
            this.panel_Top.Size = new Size(882, 24);
            this.panel_Top.TabIndex = 0;
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Dock = DockStyle.Fill;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(882, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.document_add;
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Size = new Size(118, 22);
            this.addFileToolStripMenuItem.Text = "Add File";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.document_export;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(118, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.deletered;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutUsToolStripMenuItem,
            this.helpContentsToolStripMenuItem,
            this.activateToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.About;
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Size = new Size(150, 22);
            this.aboutUsToolStripMenuItem.Text = "About Us";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.Help;
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Size = new Size(150, 22);
            this.helpContentsToolStripMenuItem.Text = "Help Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.keychain;
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Size = new Size(150, 22);
            this.activateToolStripMenuItem.Text = "Activate";
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // sysTableLayoutPanel_Views
            // 
            this.sysTableLayoutPanel_Views.BackColor = Color.FromArgb(191, 219, 255);
            this.sysTableLayoutPanel_Views.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.sysTableLayoutPanel_Views.ColumnCount = 2;
            this.sysTableLayoutPanel_Views.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Views.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 233F));
            this.sysTableLayoutPanel_Views.Controls.Add(this.sysPanel_Views, 1, 0);
            this.sysTableLayoutPanel_Views.Dock = DockStyle.Fill;
            this.sysTableLayoutPanel_Views.Location = new Point(0, 24);
            this.sysTableLayoutPanel_Views.Margin = new Padding(0);
            this.sysTableLayoutPanel_Views.Name = "sysTableLayoutPanel_Views";
            this.sysTableLayoutPanel_Views.RowCount = 1;
            this.sysTableLayoutPanel_Views.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Views.Size = new Size(882, 27);
            this.sysTableLayoutPanel_Views.TabIndex = 1;
            this.sysTableLayoutPanel_Views.Paint += new System.Windows.Forms.PaintEventHandler(this.sysTableLayoutPanel_Views_Paint);
            // 
            // sysPanel_Views
            // 
            this.sysPanel_Views.BackColor = Color.FromArgb(191, 219, 255);
            this.sysPanel_Views.Controls.Add(this.prinoVexToolStrip_Views);
            this.sysPanel_Views.Dock = DockStyle.Fill;
            this.sysPanel_Views.DoubleBuffer = false;
            this.sysPanel_Views.IsCurledEdge = false;
            this.sysPanel_Views.Location = new Point(648, 1);
            this.sysPanel_Views.Margin = new Padding(0);
            this.sysPanel_Views.Name = "sysPanel_Views";
            this.sysPanel_Views.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanel_Views.Size = new Size(233, 25);
            this.sysPanel_Views.TabIndex = 1;
            // 
            // prinoVexToolStrip_Views
            // 
            this.prinoVexToolStrip_Views.BackColor = System.Drawing.Color.Transparent;
            this.prinoVexToolStrip_Views.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.prinoVexToolStrip_Views.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUpgradeToPro,
            this.toolStripDropDownButton});
            this.prinoVexToolStrip_Views.Location = new Point(0, 0);
            this.prinoVexToolStrip_Views.Name = "prinoVexToolStrip_Views";
            this.prinoVexToolStrip_Views.Size = new Size(233, 25);
            this.prinoVexToolStrip_Views.TabIndex = 0;
            this.prinoVexToolStrip_Views.Text = "prinoVexToolStrip";
            // 
            // toolStripButtonUpgradeToPro
            // 
            this.toolStripButtonUpgradeToPro.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.Upgrade;
            this.toolStripButtonUpgradeToPro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpgradeToPro.Name = "toolStripButtonUpgradeToPro";
            this.toolStripButtonUpgradeToPro.Size = new Size(110, 22);
            this.toolStripButtonUpgradeToPro.Tag = "http://www.vendor.example/msg-viewer-pro.html";
            this.toolStripButtonUpgradeToPro.Text = " Upgrade to Pro";
            this.toolStripButtonUpgradeToPro.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.horizontalToolStripMenuItem,
            this.verticalToolStripMenuItem});
            this.toolStripDropDownButton.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.View;
            this.toolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            this.toolStripDropDownButton.Size = new Size(99, 22);
            this.toolStripDropDownButton.Text = "Switch View";
            // 
            // horizontalToolStripMenuItem
            // 
            this.horizontalToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.Fatcow_Farm_Fresh_Application_tile_vertical;
            this.horizontalToolStripMenuItem.Name = "horizontalToolStripMenuItem";
            this.horizontalToolStripMenuItem.Size = new Size(129, 22);
            this.horizontalToolStripMenuItem.Text = "Horizontal";
            this.horizontalToolStripMenuItem.Click += new System.EventHandler(this.horizontalToolStripMenuItem_Click);
            // 
            // verticalToolStripMenuItem
            // 
            this.verticalToolStripMenuItem.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.application_tile_horizontal_icon;
            this.verticalToolStripMenuItem.Name = "verticalToolStripMenuItem";
            this.verticalToolStripMenuItem.Size = new Size(129, 22);
            this.verticalToolStripMenuItem.Text = "Vertical";
            this.verticalToolStripMenuItem.Click += new System.EventHandler(this.verticalToolStripMenuItem_Click);
            // 
            // OutlookStyleUIView
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(882, 552);
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "OutlookStyleUIView";
            this.ShowExNavigationCalendarPanel = true;
            this.ShowExNavigationContactsPanel = true;
            this.ShowExNavigationFolderListPanel = true;
            this.ShowExNavigationJournalPanel = true;
            this.ShowExNavigationMailPanel = true;
            this.ShowExNavigationNotesPanel = true;
            this.ShowExNavigationTasksPanel = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Outlook Component";
            this.Load += new System.EventHandler(this.OutlookStyleUIView_Load);
            this.Shown += new System.EventHandler(this.OutlookStyleUIView_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OutlookStyleUIView_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OutlookStyleUIView_FormClosing);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Body.ResumeLayout(false);
            this.nonFlickerSplitContainer_Navigate.Panel1.ResumeLayout(false);
            this.nonFlickerSplitContainer_Navigate.Panel2.ResumeLayout(false);
            this.nonFlickerSplitContainer_Navigate.ResumeLayout(false);
            this.nonFlickerSplitContainer.ResumeLayout(false);
            this.sysPanel_Taskbar.ResumeLayout(false);
            this.sysPanel_Taskbar.PerformLayout();
            this.sysTableLayoutPanel_Top.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.sysTableLayoutPanel_Views.ResumeLayout(false);
            this.sysPanel_Views.ResumeLayout(false);
            this.sysPanel_Views.PerformLayout();
            this.prinoVexToolStrip_Views.ResumeLayout(false);
            this.prinoVexToolStrip_Views.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Write-only setters that let code in this assembly relabel the navigation panels without
        /// reaching the panel fields. Each setter assumes its panel has already been built; before
        /// that, it throws a NullReferenceException.
        /// </summary>
        internal String NavigationMailPanelText
        {
            set { exNavigationPanel_Mail.Text = value; }
        }
        internal String NavigationCalendarPanelText
        {
            set { exNavigationPanel_Calendar.Text = value; }
        }
        internal String NavigationContactsPanelText
        {
            set { exNavigationPanel_Contacts.Text = value; }
        }
        internal String NavigationNotesPanelText
        {
            set { exNavigationPanel_Notes.Text = value; }
        }
        internal String NavigationTasksPanelText
        {
            set { exNavigationPanel_Tasks.Text = value; }
        }
        internal String NavigationJournalPanelText
        {
            set { exNavigationPanel_Journal.Text = value; }
        }
        internal String NavigationFolderListPanelText
        {
            set { exNavigationPanel_FolderList.Text = value; }
        }
        /// <summary>
        /// Writes one value to both the bar and the label; for example, 40 moves the bar to 40 and
        /// shows "40%". No range check is made here, so the value has to fit the bar's own limits.
        /// </summary>
        internal int ScanProgress
        {
            set { sysProgressBar.Value = value; sysLabel_Percent.Text = Convert.ToString(value) + "%"; }
        }

        /// <summary>
        /// Shows or hides the bar and its percentage label together, so the two never appear apart;
        /// both start hidden from the designer.
        /// </summary>
        internal bool ShowProgress
        {
            set { sysLabel_Percent.Visible = value; sysProgressBar.Visible = value; }
        }

        /// <summary>
        /// Write-only like the other caption setters, so menu text can be replaced without exposing
        /// the menu items themselves.
        /// </summary>
        internal String HelpContentsToolStripMenuItem
        {
            set { helpContentsToolStripMenuItem.Text = value; }
        }

        /// <summary>
        /// Caption of the view-switch drop-down; the two setters below name its Horizontal and
        /// Vertical entries.
        /// </summary>
        internal String toolStripDropDownButtonText
        {
            set { toolStripDropDownButton.Text = value; }
        }

        internal String exitToolStripMenuItemText
        {
            set { exitToolStripMenuItem.Text = value; }
        }

        internal String horizontalToolStripMenuItemText
        {
            set { horizontalToolStripMenuItem.Text = value; }
        }

        internal String verticalToolStripMenuItemText
        {
            set { verticalToolStripMenuItem.Text = value; }
        }

        /// <summary>
        /// Builds the main viewer form. The order is fixed: the logger must exist before anything
        /// can log, the designer controls must exist before the navigation bar and its trees are
        /// built, and events are registered on the finished control tree before init() creates the
        /// presenter and preview control.
        /// </summary>
        public OutlookStyleUIView()
        {
            // Created unsignalled; callers waiting on it block until something sets it.
            manualResetEvent = new ManualResetEvent(false);
            // Both strings start empty rather than null, so reading them before the first folder
            // choice gives "" and not a null reference.
            m_Count = string.Empty;
            m_strFolderPath = string.Empty;
            // CLASS_NAME is "OutlookStyleUI"; init() later replaces this static logger with one
            // named "OutlookComponent", so messages logged after init carry that name.
            LogObj = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            InitializeCGNavigationBarControl();
            RegisterControlEvents(Controls);
            // init() runs after InitializeComponent, so folderView1, the split containers and the
            // status labels already exist when the paging grid and preview control are wired up.
            init();
        }

        /// <summary>
        /// Places a user-control view into one of the two panes of nonFlickerSplitContainer. The
        /// target pane is chosen by the ViewContainer string in the attributes. Form views, and
        /// objects that are not MVPUserControlView, are ignored.
        /// </summary>
        public override void LoadView(ViewAttributes AttrbsObj, IView ViewObj)
        {
            try
            {
                // A form-level view is never hosted inside a pane; only user-control views get
                // through.
                if (!(ViewObj is MVPWinFormView) && ViewObj is MVPUserControlView)
                {
                    UserControl castedUserCtrl;
                    // This cast assumes that any attributes passed with a user-control view are
                    // UserControlViewAttributes; any other type throws and is logged.
                    switch ((((UserControlViewAttributes)AttrbsObj)).ViewContainer)
                    {
                        // A ViewContainer value other than these two pane names matches no case,
                        // so the view is placed nowhere and nothing is logged.
                        case "nonFlickerSplitContainer.Panel1":
                            {
                                // When the pane already shows a control of the same runtime type,
                                // nothing is done, so the current instance and its state stay in
                                // place. Only the first child is compared.
                                if (nonFlickerSplitContainer.Panel1.Controls.Count > 0 && nonFlickerSplitContainer.Panel1.Controls[0].GetType() == ViewObj.GetType())
                                    return;
                                else
                                {
                                    // The pane holds one view at a time, so it is emptied before
                                    // the new control is added.
                                    nonFlickerSplitContainer.Panel1.Controls.Clear();
                                    // GetCastedView returns null for a type it does not list; the
                                    // Dock assignment below then throws and the error is logged,
                                    // leaving the pane empty.
                                    castedUserCtrl = GetCastedView(ViewObj);
                                    castedUserCtrl.Dock = DockStyle.Fill;
                                    nonFlickerSplitContainer.Panel1.Controls.Add(castedUserCtrl);
                                }
                                break;
                            }
                        // Same rule as Panel1: a child of the same runtime type is kept even when
                        // ViewObj is a different instance. The current preview and its state
                        // therefore stay until a view of another type arrives.
                        case "nonFlickerSplitContainer.Panel2":
                            {
                                if (nonFlickerSplitContainer.Panel2.Controls.Count > 0 && nonFlickerSplitContainer.Panel2.Controls[0].GetType() == ViewObj.GetType())
                                {
                                    return;
                                }
                                else
                                {
                                    nonFlickerSplitContainer.Panel2.Controls.Clear();
                                    castedUserCtrl = GetCastedView(ViewObj);
                                    castedUserCtrl.Dock = DockStyle.Fill;
                                    nonFlickerSplitContainer.Panel2.Controls.Add(castedUserCtrl);
                                    // Only the mail preview tab control needs its tab set reduced
                                    // to mail and attachment tabs after it is hosted.
                                    if (castedUserCtrl is SysMailPreviewTabControl)
                                    {
                                        ((SysMailPreviewTabControl)castedUserCtrl).ShowNormalMailandAttachTabsWithoutComments();
                                        // This is a static flag, so clearing it here affects every
                                        // SysMailPreviewTabControl instance, not just this one.
                                        SysMailPreviewTabControl.IsFirstImage = false;
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception exception)
            {
                // Every failure here ends in this one log entry and leaves the form running; that
                // includes a wrong attribute type and a null from GetCastedView.
                LogObj.LogError(CLASS_NAME, "LoadView", exception);
            }
        }

        /// <summary>
        /// Cancels checking on file and mailbox nodes, so only folder nodes can carry a check mark.
        /// Every tree uses this same rule in its BeforeCheck and BeforeSelect handlers.
        /// </summary>
        private void sysTreeView_Mails_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Every node in these trees is expected to carry a NodeInfo in Tag; a node without one
            // makes this line throw inside the event.
            var nodeInfo = (NodeInfo)e.Node.Tag;
            // Applies to mouse checks and to Checked set from code alike. A cancelled check leaves
            // the node's box unchanged, and AfterCheck is not raised for it.
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// To prevent selection of file and mailbox nodes when user clicked on them
        /// </summary>
        private void sysTreeView_Calendar_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Same rule for the Calendar tree. A check on a file root or mailbox node is cancelled
        /// before the box changes, so only folders reach the Calendar AfterCheck handler through
        /// this path.
        /// </summary>
        private void sysTreeView_Calendar_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Cancelling keeps the previous node selected. Without it, a file or mailbox node would
        /// become the selection, although TreeNodeAfterSelect would still return early for it.
        /// </summary>
        private void sysTreeView_Contacts_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Contacts counterpart of the check rule; the Contacts AfterCheck handler then sees only
        /// folder nodes from this path.
        /// </summary>
        private void sysTreeView_Contacts_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Builds the Tasks panel and its tree and adds them to the navigation bar. It does nothing
        /// when the bar has not been created yet. Any exception is swallowed without logging.
        /// </summary>
        private void AddTasksPanelToNavigationBar()
        {
            try
            {
                if (exNavigationBar != null)
                {
                    exNavigationPanel_Tasks = new ExNavigationPanel();
                    exNavigationPanel_Tasks.Name = "exNavigationPanel_Tasks";
                    exNavigationPanel_Tasks.PanelImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.tasks24;
                    exNavigationPanel_Tasks.FooterImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.tasks16;
                    // An existing tree is reused. The handlers below are added again on each call,
                    // so calling this twice makes each event fire twice.
                    if (sysTreeView_Tasks == null)
                        sysTreeView_Tasks = new SysTreeView();
                    // Check boxes let each folder be marked. sysTreeView_Tasks_AfterCheck forwards
                    // a mouse check on the selected folder to the presenter under
                    // "TasksViewUserControl".
                    sysTreeView_Tasks.CheckBoxes = true;
                    sysTreeView_Tasks.AfterSelect += new TreeViewEventHandler(sysTreeView_Tasks_AfterSelect);
                    sysTreeView_Tasks.AfterCheck += new TreeViewEventHandler(sysTreeView_Tasks_AfterCheck);
                    // Right clicks go to sysTreeView_Tasks_MouseClick, which hands them to the
                    // shared handler that offers Close on file roots.
                    sysTreeView_Tasks.MouseClick += new MouseEventHandler(sysTreeView_Tasks_MouseClick);
                    sysTreeView_Tasks.Dock = DockStyle.Fill;
                    // Owner-drawn text requires the DrawNode handler attached below; without it
                    // the node text is not painted.
                    sysTreeView_Tasks.DrawMode = TreeViewDrawMode.OwnerDrawText;
                    sysTreeView_Tasks.DrawNode += new DrawTreeNodeEventHandler(sysTreeView_Tasks_DrawNode);
                    exNavigationPanel_Tasks.Controls.Add(sysTreeView_Tasks);
                    // The panel is added only after its tree has been placed in it, so the bar
                    // receives a finished panel.
                    exNavigationBar.AddPanel(exNavigationPanel_Tasks);
                }
            }
            catch (Exception exception)
            {

            }
        }

        private void sysTreeView_Tasks_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        private void sysTreeView_Tasks_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Same construction as the Tasks panel, but for Notes. It does nothing when there is no
        /// navigation bar, and exceptions are swallowed.
        /// </summary>
        private void AddNotesPanelToNavigationBar()
        {
            try
            {
                if (exNavigationBar != null)
                {
                    exNavigationPanel_Notes = new ExNavigationPanel();
                    exNavigationPanel_Notes.Name = "exNavigationPanel_Notes";
                    exNavigationPanel_Notes.PanelImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.notes24;
                    exNavigationPanel_Notes.FooterImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.notes16;
                    if (sysTreeView_Notes == null)
                        sysTreeView_Notes = new SysTreeView();
                    sysTreeView_Notes.CheckBoxes = true;
                    // The Notes handlers mirror the Tasks ones, with "NotesViewUserControl" as the
                    // view name the presenter receives.
                    sysTreeView_Notes.AfterSelect += new TreeViewEventHandler(sysTreeView_Notes_AfterSelect);
                    sysTreeView_Notes.AfterCheck += new TreeViewEventHandler(sysTreeView_Notes_AfterCheck);
                    sysTreeView_Notes.MouseClick += new MouseEventHandler(sysTreeView_Notes_MouseClick);
                    sysTreeView_Notes.Dock = DockStyle.Fill;
                    sysTreeView_Notes.DrawMode = TreeViewDrawMode.OwnerDrawText;
                    sysTreeView_Notes.DrawNode += new DrawTreeNodeEventHandler(sysTreeView_Notes_DrawNode);
                    exNavigationPanel_Notes.Controls.Add(sysTreeView_Notes);
                    exNavigationBar.AddPanel(exNavigationPanel_Notes);
                }
            }
            catch (Exception exception)
            {

            }
        }

        private void sysTreeView_Notes_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        private void sysTreeView_Notes_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Same construction as the Tasks panel, but for Journal. Its DrawNode event is handled by
        /// the FolderList drawing handler.
        /// </summary>
        private void AddJournalPanelToNavigationBar()
        {
            try
            {
                if (exNavigationBar != null)
                {
                    exNavigationPanel_Journal = new ExNavigationPanel();
                    exNavigationPanel_Journal.Name = "exNavigationPanel_Journal";
                    exNavigationPanel_Journal.PanelImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.journal24;
                    exNavigationPanel_Journal.FooterImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.journal16;
                    if (sysTreeView_Journal == null)
                        sysTreeView_Journal = new SysTreeView();
                    sysTreeView_Journal.CheckBoxes = true;
                    // The Journal select and check handlers pass "JournalsViewUserControl" to the
                    // presenter; only the drawing handler is shared with the Folder List.
                    sysTreeView_Journal.AfterSelect += new TreeViewEventHandler(sysTreeView_Journal_AfterSelect);
                    sysTreeView_Journal.AfterCheck += new TreeViewEventHandler(sysTreeView_Journal_AfterCheck);
                    sysTreeView_Journal.MouseClick += new MouseEventHandler(sysTreeView_Journal_MouseClick);
                    sysTreeView_Journal.Dock = DockStyle.Fill;
                    sysTreeView_Journal.DrawMode = TreeViewDrawMode.OwnerDrawText;
                    sysTreeView_Journal.DrawNode += new DrawTreeNodeEventHandler(sysTreeView_FolderList_DrawNode);
                    exNavigationPanel_Journal.Controls.Add(sysTreeView_Journal);
                    exNavigationBar.AddPanel(exNavigationPanel_Journal);
                }
            }
            catch (Exception exception)
            {

            }
        }

        private void sysTreeView_Journal_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        private void sysTreeView_Journal_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Checking a folder by mouse has two steps. The first click on an unselected node only
        /// selects it, and selection then loads the folder. A click on the node that is already
        /// selected passes the checked state to the presenter.
        /// </summary>
        private void sysTreeView_Journal_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Checks set from code, such as CheckSelectedTreeViewNode, are ignored here, so
                // they cannot loop back into the presenter.
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                // Nodes are compared by Name, and Name is the unique folder id, so clones of the
                // same folder in different trees count as the same node.
                if (sysTreeView_Journal.SelectedNode == null || (sysTreeView_Journal.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Journal.SelectedNode = e.Node;
                else
                {
                    // The view name picks which list view's check box the presenter sets, and the
                    // value passed is the state the mouse click has just produced.
                    OutlookStyleUIPresenterObj.CheckCkBox("JournalsViewUserControl", e.Node.Checked);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Journal_AfterCheck", exception);
            }
        }

        /// <summary>
        /// Builds the Folder List panel. Its tree has no check boxes because it lists every folder
        /// type together.
        /// </summary>
        private void AddFolderListPanelToNavigationBar()
        {
            try
            {
                if (exNavigationBar != null)
                {
                    exNavigationPanel_FolderList = new ExNavigationPanel();
                    exNavigationPanel_FolderList.Name = "exNavigationPanel_FolderList";
                    exNavigationPanel_FolderList.PanelImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.folder24;
                    exNavigationPanel_FolderList.FooterImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.folder16;
                    if (sysTreeView_FolderList == null)
                        sysTreeView_FolderList = new SysTreeView();
                    sysTreeView_FolderList.CheckBoxes = false;
                    sysTreeView_FolderList.AfterSelect += new TreeViewEventHandler(sysTreeView_FolderList_AfterSelect);
                    sysTreeView_FolderList.AfterCheck += new TreeViewEventHandler(sysTreeView_FolderList_AfterCheck);
                    sysTreeView_FolderList.MouseClick += new MouseEventHandler(sysTreeView_FolderList_MouseClick);
                    sysTreeView_FolderList.Dock = DockStyle.Fill;
                    sysTreeView_FolderList.DrawMode = TreeViewDrawMode.OwnerDrawText;
                    sysTreeView_FolderList.DrawNode += new DrawTreeNodeEventHandler(sysTreeView_FolderList_DrawNode);
                    exNavigationPanel_FolderList.Controls.Add(sysTreeView_FolderList);
                    exNavigationBar.AddPanel(exNavigationPanel_FolderList);
                }
            }
            catch (Exception exception)
            {

            }
        }

        private void sysTreeView_FolderList_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }

        private void sysTreeView_FolderList_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var nodeInfo = (NodeInfo)e.Node.Tag;
            if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
            {
                e.Cancel = true;
                return;
            }
        }
       
        /// <summary>
        /// The Folder List holds folders of every type, so the checked state is routed to the view
        /// matching the folder's type.
        /// </summary>
        private void sysTreeView_FolderList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                if (sysTreeView_FolderList.SelectedNode == null || (sysTreeView_FolderList.SelectedNode.Name != e.Node.Name))
                    sysTreeView_FolderList.SelectedNode = e.Node;
                else
                {
                    // After the node-type test only folder nodes remain, so Fldr is expected to be
                    // a Folder here. Any other object fails this cast, and the error is logged.
                    var currFolder = (Folder)nodeInfo.Fldr;
                    var switchTo = string.Empty;
                    // For a folder type not listed here, switchTo stays empty and the presenter
                    // receives an empty view name.
                    switch (currFolder.m_FolderType)
                    {
                        case FolderType.MAIL:
                        case FolderType.OSTMAIL:
                            switchTo = "MailsViewUserControl";
                            break;
                        case FolderType.CALENDER:
                            switchTo = "CalendarsViewUserControl";
                            break;
                        case FolderType.CONTACTS:
                            switchTo = "ContactsViewUserControl";
                            break;
                        case FolderType.TASK:
                            switchTo = "TasksViewUserControl";
                            break;
                        case FolderType.NOTES:
                            switchTo = "NotesViewUserControl";
                            break;
                        case FolderType.JOURNAL:
                            switchTo = "JournalsViewUserControl";
                            break;
                    }
                    // For example, checking a CONTACTS folder in the Folder List reaches the
                    // presenter as "ContactsViewUserControl" with the node's new Checked value.
                    OutlookStyleUIPresenterObj.CheckCkBox(switchTo, e.Node.Checked);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_FolderList_AfterCheck", exception);
            }
        }

        /// <summary>
        /// Creates the presenter, the paging grid and the preview control, hooks their events, and
        /// prepares the Preview and Attachments folders under the startup path. Any failure is
        /// logged and leaves the rest of the setup undone.
        /// </summary>
        private void init()
        {
            try
            {
                // Replaces the logger created in the constructor, so later errors are logged under
                // "OutlookComponent".
                LogObj = new ExceptionLogger("OutlookComponent");
                // The presenter takes this view when it is built. It must exist before
                // InitializeControlLabelsFromResourceFile below, which calls into it, so these two
                // steps cannot swap places.
                OutlookStyleUIPresenterObj = new OutlookStyleUIPresenter(this);
                m_ImgLst = new ImageList();
                InitializeControlLabelsFromResourceFile();
                // The table's columns come from UserInput for the "MailsViewUserControl" view.
                // This one instance is later cleared and reused by every scan.
                m_datatable = UserInput.GetDataTable("MailsViewUserControl");
                // The paging grid shows 50 rows per page over the mail table.
                f_objPageCntrl = new PagingControl(m_datatable, 50);
                f_objPageCntrl.DataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                f_objPageCntrl.Enabled = false;
                f_objPageCntrl.Dock = DockStyle.Fill;
                f_objPageCntrl.DataGrid.Dock = DockStyle.Fill;
                f_objPageCntrl.Enabled = true;
                // The preview control is built from the static paths as they stand at this point.
                // The same paths are assigned further down, so this constructor sees the values
                // they had before this method ran.
                sysMailPreObj = new SysMailPreviewTabControl(SysPreviewTabControl.AppDestinationPath, SysPreviewTabControl.PreviewFolderPath);
                // Each handler is removed before it is added, so running these lines again leaves
                // one subscription of each instead of two.
                sysMailPreObj.OnHideProcessing -= new SysPreviewTabControl.HideProcessing(sysMailPreObj_OnHideProcessing);
                sysMailPreObj.OnShowProcessing -= new SysPreviewTabControl.ShowProcessing(sysMailPreObj_OnShowProcessing);
                sysMailPreObj.OnShowProcessing += new SysPreviewTabControl.ShowProcessing(sysMailPreObj_OnShowProcessing);
                sysMailPreObj.OnHideProcessing += new SysPreviewTabControl.HideProcessing(sysMailPreObj_OnHideProcessing);
                sysMailPreObj.OnRequestItem += new SysPreviewTabControl.RequestItem(sysMailPreObj_OnRequestItem);
                // From here on the presenter reaches the view through events. They carry message
                // previews, scan counts routed through the worker, a zero count for the page
                // control, and two notifications that only move onto the UI thread.
                OutlookStyleUIPresenterObj.OnUpdateMailUserControl += new OutlookStyleUIPresenter.UpdateMailUserControl(OutlookStyleUIPresenterObj_OnUpdateMailUserControl);
                OutlookStyleUIPresenterObj.OnDisplayFirstRow += new OutlookStyleUIPresenter.DisplayFirstRow(OutlookStyleUIPresenterObj_OnDisplayFirstRow);
                OutlookStyleUIPresenterObj.OnUpdateProcessing += new OutlookStyleUIPresenter.UpdateProcessing(OutlookStyleUIPresenterObj_OnUpdateProcessing);
                OutlookStyleUIPresenterObj.OnStopProcessing += new OutlookStyleUIPresenter.StopProcessing(OutlookStyleUIPresenterObj_OnStopProcessing);
                OutlookStyleUIPresenterObj.OnDisplayCount += new OutlookStyleUIPresenter.DisplayCount(OutlookStyleUIPresenterObj_OnDisplayCount);
                OutlookStyleUIPresenterObj.OnDisplayCountZero += new OutlookStyleUIPresenter.DisplayCountZero(OutlookStyleUIPresenterObj_OnDisplayCountZero);
                OutlookStyleUIPresenterObj.OnDatagridview += new OutlookStyleUIPresenter.Datagridview(OutlookStyleUIPresenterObj_OnDatagridview);
                // The Preview and Attachments folders live under the program folder and are
                // created here if missing. ClearTempData deletes them on exit.
                MessageClassLic.str_AppDestinationPath = Application.StartupPath;
                MessageClassLic.str_AppFilePreviewPath = System.IO.Path.Combine(MessageClassLic.str_AppDestinationPath, "Preview");
                if (!System.IO.Directory.Exists(MessageClassLic.str_AppFilePreviewPath))
                    System.IO.Directory.CreateDirectory(MessageClassLic.str_AppFilePreviewPath);
                // The framer library path and the no-preview image path are only built here;
                // nothing checks that those files exist.
                MessageClassLic.str_DSOFramerDllPath = System.IO.Path.Combine(MessageClassLic.str_AppDestinationPath, "AxInterop.DSOFramer.dll");
                MessageClassLic.str_Image_NoPreviewAvailableFilePath = System.IO.Path.Combine(MessageClassLic.str_AppDestinationPath, "NoPreviewAvailable.gif");
                MessageClassLic.str_AttachmentSavePath = System.IO.Path.Combine(MessageClassLic.str_AppDestinationPath, "Attachments");
                if (!System.IO.Directory.Exists(MessageClassLic.str_AttachmentSavePath))
                    System.IO.Directory.CreateDirectory(MessageClassLic.str_AttachmentSavePath);
                SysPreviewTabControl.AppDestinationPath = MessageClassLic.str_AppDestinationPath;
                SysPreviewTabControl.DSOFramerDllPath = MessageClassLic.str_DSOFramerDllPath;
                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = MessageClassLic.str_Image_NoPreviewAvailableFilePath;
                SysPreviewTabControl.PreviewFolderPath = MessageClassLic.str_AppFilePreviewPath;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "init", exception);
            }
        }

        /// <summary>
        /// The Invoke call moves the work onto the UI thread and runs this same handler there. On
        /// the UI thread the handler does nothing further.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnDatagridview(object p_obj)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OutlookStyleUIPresenter.Datagridview(OutlookStyleUIPresenterObj_OnDatagridview), new[] { p_obj });
            }
        }

        /// <summary>
        /// m_objPageCtrl is created on the first folder selection; an earlier call here throws.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnDisplayCountZero(int Count)
        {
            m_objPageCtrl.setCountToZero();
        }

        /// <summary>
        /// Reports the count through the scan worker, so ProgressChanged refreshes the grid on the
        /// UI thread. The worker exists only after the first folder selection.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnDisplayCount(int Count)
        {
            ScanFileBakGrndWorkr.ReportProgress(Count);
        }

        /// <summary>
        /// Has no body, so the presenter's stop notification changes nothing in the view.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnStopProcessing()
        {

        }

        /// <summary>
        /// When called off the UI thread, this handler invokes itself on the UI thread; there it
        /// does nothing further.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnUpdateProcessing()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OutlookStyleUIPresenter.UpdateProcessing(OutlookStyleUIPresenterObj_OnUpdateProcessing));
            }
        }

        /// <summary>
        /// Shows a message in the preview pane and keeps it in MailObj. Attachment requests from
        /// the preview are answered from MailObj's attachments.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnDisplayFirstRow(Mail p_objMail)
        {
            try
            {
                // MailObj is set before the preview receives the message, so any attachment
                // request the preview raises is answered from this message and not from the
                // previous one.
                MailObj = p_objMail;
                // The BCC header row is hidden again for each message shown.
                sysMailPreObj.Visiblity_MailHeaderBCC = false;
                sysMailPreObj.SetObjectToView(MailObj);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "OutlookStyleUIPresenterObj_OnDisplayFirstRow", exception);
            }
            finally {
                // This only clears the local parameter; MailObj still holds the message.
                p_objMail = null;
            }
        }

        /// <summary>
        /// The new control, built from the table, becomes the form's mail view.
        /// </summary>
        private void OutlookStyleUIPresenterObj_OnUpdateMailUserControl(DataTable dataTable, MailsViewUserControl mailUserObj)
        {
            // Stored in the static field, so the new control is shared by every instance of this
            // form.
            MailsViewObj = new MailsViewUserControl(dataTable);
        }

        private void InitializeControlLabelsFromResourceFile()
        {
            try
            {
                // Control labels are set through the presenter's resource lookup. A failure is
                // logged, and labels not reached by then keep their designer text.
                OutlookStyleUIPresenterObj.InitializeControlLabelsFromResourceFile();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "InitializeLabelsFromResourceFile", exception);
            }
        }

        /// <summary>
        /// While the user drags, the right-hand side is kept at no less than half the body width.
        /// For example, a body width of 882 gives a minimum of 441 pixels.
        /// </summary>
        private void nonFlickerSplitContainer_Navigate_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            try
            {
                // Integer division rounds down, so a body width of 883 also gives 441. The minimum
                // is recomputed on each move, so it follows window resizes made between drags.
                nonFlickerSplitContainer_Navigate.Panel2MinSize = panel_Body.Width / 2;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "nonFlickerSplitContainer_Navigate_SplitterMoving", exception);
            }
        }

        /// <summary>
        /// Switches the list and detail views to match the selected navigation panel. The Folder
        /// List panel is not handled here.
        /// </summary>
        private void exNavigationBar_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedPanel.Name must match the names given to the panels. Each case passes a
                // list view name and a detail view name with true, while InitializeAllViews passes
                // the same pairs with false.
                switch (exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mail":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "MailsViewUserControl", "MailViewUserControl" }, true);
                        break;
                    case "exNavigationPanel_Calendar":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "CalendarsViewUserControl", "CalendarViewUserControl" }, true);
                        break;
                    case "exNavigationPanel_Contacts":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "ContactsViewUserControl", "ContactViewUserControl" }, true);
                        break;
                    case "exNavigationPanel_Tasks":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "TasksViewUserControl", "TaskViewUserControl" }, true);
                        break;
                    case "exNavigationPanel_Notes":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "NotesViewUserControl", "NoteViewUserControl" }, true);
                        break;
                    case "exNavigationPanel_Journal":
                        NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "JournalsViewUserControl", "JournalViewUserControl" }, true);
                        break;
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "exNavigationBar_Click", exception);
            }
        }

        /// <summary>
        /// This method cast the arbitary object to the proper user control
        /// </summary>
        /// <param name="ViewObj">object of user control</param>
        /// <returns>UserControl</returns>
        private UserControl GetCastedView(object ViewObj)
        {
            try
            {
                // Each branch returns the same reference, typed as UserControl. Only the listed
                // types get through; anything else, including another IView, falls through to the
                // null below.
                if (ViewObj is MailsViewUserControl)
                    return ((MailsViewUserControl)ViewObj);
                else if (ViewObj is SysMailPreviewTabControl)
                    return ((SysMailPreviewTabControl)ViewObj);
                else if (ViewObj is CalendarsViewUserControl)
                    return ((CalendarsViewUserControl)ViewObj);
                else if (ViewObj is SysPreviewControls.UserControls.Task.DetailCalendarView)
                    return ((SysPreviewControls.UserControls.Task.DetailCalendarView)ViewObj);
                else if (ViewObj is ContactsViewUserControl)
                    return ((ContactsViewUserControl)ViewObj);
                else if (ViewObj is SysPreviewControls.UserControls.Contacts.DetailContactView)
                    return ((SysPreviewControls.UserControls.Contacts.DetailContactView)ViewObj);
                else if (ViewObj is TasksViewUserControl)
                    return ((TasksViewUserControl)ViewObj);
                else if (ViewObj is SysPreviewControls.UserControls.Task.DetailTaskView)
                    return ((SysPreviewControls.UserControls.Task.DetailTaskView)ViewObj);
                else if (ViewObj is NotesViewUserControl)
                    return ((NotesViewUserControl)ViewObj);
                else if (ViewObj is SysPreviewControls.UserControls.DetailNoteView)
                    return ((SysPreviewControls.UserControls.DetailNoteView)ViewObj);
                else if (ViewObj is JournalsViewUserControl)
                    return ((JournalsViewUserControl)ViewObj);
                else if (ViewObj is SysPreviewControls.UserControls.Journal.DetailJournalView)
                    return ((SysPreviewControls.UserControls.Journal.DetailJournalView)ViewObj);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "GetCastedUserControl", exception);
            }
            return null;
        }

        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {                
                // This menu item and toolStripBtn_AddFile_Click call the same presenter method, so
                // adding a file works the same from either.
                OutlookStyleUIPresenterObj.addFileToolStripMenuItem_Click();               
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", exception);
            }
        }

        /// <summary>
        /// Sets the title, fills the window to the working area of the primary screen, registers
        /// the tree icons, and hosts the mail preview in the lower pane.
        /// </summary>
        private void OutlookStyleUIView_Load(object sender, EventArgs e)
        {
            try
            {
                // This placeholder is replaced by the result of GetCastedView below.
                var casted = new Control();

                OutlookStyleUIPresenterObj.ReadAppSettings();
                // ReadAppSettings has to run before this check, because it is what fills Strings.
                if (Strings.ReleaseBuild == "true")
                    IsReleaseBuild = true;
                else
                    IsReleaseBuild = false;

                OutlookStyleUIPresenterObj.CreateAppDir();
                // WorkingArea leaves out the taskbar, so the window fills the primary screen
                // without covering it. This replaces the designer's 882 by 552 size and centred
                // start position.
                Size = Screen.PrimaryScreen.WorkingArea.Size;
                Location = Screen.PrimaryScreen.WorkingArea.Location;
                // The title joins company, product and version with spaces; " (Demo Version)" is
                // added at the end when IsDemoVersion is set.
                if (IsDemoVersion)
                    Text = Strings.Company + " " + Strings.Product + " " + Strings.Version + " (Demo Version)";
                else
                    Text = Strings.Company + " " + Strings.Product + " " + Strings.Version;
                // The second assignment overrides the first. With the initial horizontal layout
                // the splitter sits at half the height, for example 238 for a height of 476.
                nonFlickerSplitContainer.SplitterDistance = nonFlickerSplitContainer.Width / 2;
                nonFlickerSplitContainer.SplitterDistance = nonFlickerSplitContainer.Height / 2;
                // Image keys come from Strings.IconKeys; GetIconKey and GetFolderIconKey must
                // return these same keys or the nodes show no image.
                if (m_ImgLst == null)
                    m_ImgLst = new ImageList();
                m_ImgLst.Images.Add(Strings.IconKeys.FileIcon_16, global::RalneLio.Tools.OutlookComponent.Properties.Resources.Outlook_16);
                m_ImgLst.Images.Add(Strings.IconKeys.Inbox, global::RalneLio.Tools.OutlookComponent.Properties.Resources.Inbox);
                m_ImgLst.Images.Add(Strings.IconKeys.Outbox, global::RalneLio.Tools.OutlookComponent.Properties.Resources.Outbox);
                m_ImgLst.Images.Add(Strings.IconKeys.Calendar, global::RalneLio.Tools.OutlookComponent.Properties.Resources.calendar16);
                m_ImgLst.Images.Add(Strings.IconKeys.Contacts, global::RalneLio.Tools.OutlookComponent.Properties.Resources.contact16);
                m_ImgLst.Images.Add(Strings.IconKeys.DeletedItems, global::RalneLio.Tools.OutlookComponent.Properties.Resources.DeletedItems);
                m_ImgLst.Images.Add(Strings.IconKeys.Drafts, global::RalneLio.Tools.OutlookComponent.Properties.Resources.Drafts);
                m_ImgLst.Images.Add(Strings.IconKeys.FolderIcon, global::RalneLio.Tools.OutlookComponent.Properties.Resources.folder16);
                m_ImgLst.Images.Add(Strings.IconKeys.Journal, global::RalneLio.Tools.OutlookComponent.Properties.Resources.journal16);
                m_ImgLst.Images.Add(Strings.IconKeys.JunkEmail, global::RalneLio.Tools.OutlookComponent.Properties.Resources.JunkEmail);
                m_ImgLst.Images.Add(Strings.IconKeys.Notes, global::RalneLio.Tools.OutlookComponent.Properties.Resources.notes16);
                m_ImgLst.Images.Add(Strings.IconKeys.SearchRoot, global::RalneLio.Tools.OutlookComponent.Properties.Resources.SearchFolder);
                m_ImgLst.Images.Add(Strings.IconKeys.SentItems, global::RalneLio.Tools.OutlookComponent.Properties.Resources.SentItems);
                m_ImgLst.Images.Add(Strings.IconKeys.Tasks, global::RalneLio.Tools.OutlookComponent.Properties.Resources.tasks16);
                m_ImgLst.Images.Add(Strings.IconKeys.RssFeeds, global::RalneLio.Tools.OutlookComponent.Properties.Resources.RSSFeeds);
                // All seven trees share one image list, so the same key gives the same icon in
                // every tree.
                sysTreeView_Mails.ImageList = m_ImgLst;
                sysTreeView_Calendar.ImageList = m_ImgLst;
                sysTreeView_Contacts.ImageList = m_ImgLst;
                sysTreeView_Notes.ImageList = m_ImgLst;
                sysTreeView_Tasks.ImageList = m_ImgLst;
                sysTreeView_FolderList.ImageList = m_ImgLst;
                sysTreeView_Journal.ImageList = m_ImgLst;
                f_objPageCntrl.Dock = DockStyle.Fill;
                // Panel2 is emptied first, so the preview is its only child when the form first
                // appears. LoadView's same-type test then keeps this instance in place when a
                // preview view of the same type is loaded later.
                nonFlickerSplitContainer.Panel2.Controls.Clear();
                nonFlickerSplitContainer.Panel2.Controls.Add(sysMailPreObj);
                // GetCastedView hands back sysMailPreObj itself, so the Dock set on the result
                // applies to the control just added.
                casted = GetCastedView(sysMailPreObj);
                casted.Dock = DockStyle.Fill;
                if (casted is SysMailPreviewTabControl)
                {
                    ((SysMailPreviewTabControl)casted).ShowNormalMailandAttachTabsWithoutComments();
                }
                // The handler is removed first so that this line and the designer's subscription
                // together leave exactly one handler attached.
                folderView1.AfterSelect -= folderView1_AfterSelect;
                folderView1.AfterSelect += folderView1_AfterSelect;
                // Hides BCC at start, as OnDisplayFirstRow does again for each message.
                sysMailPreObj.Visiblity_MailHeaderBCC = false;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "OutlookStyleUIView_Load", exception);
            }
        }

        public void IterateItemsInFolder(object folderPath)
        {

        }

        /// <summary>
        /// This method will gives the value corresponding to key from IconKeys class
        /// </summary>
        /// <param name="p_NodeType">Type of node like FILENODE, MAILBOX etc</param>
        /// <param name="p_FolderObj">Folder object</param>
        /// <returns>Key value</returns>
        private string GetIconKey(NodeType p_NodeType, Folder p_FolderObj)
        {
            // File roots and mailbox nodes share the file icon key. A node type not listed leaves
            // the key empty, and a failure in the folder lookup is logged and also returns the
            // empty key.
            string ImageKey = string.Empty;
            try
            {
                switch (p_NodeType)
                {
                    case NodeType.FileNode:
                        ImageKey = Strings.IconKeys.FileIcon_16;
                        break;
                    case NodeType.Mailbox:
                        ImageKey = Strings.IconKeys.FileIcon_16;
                        break;
                    case NodeType.Folder:
                        ImageKey = GetFolderIconKey(p_FolderObj);
                        break;
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "GetIconKey", exception);
            }
            return ImageKey;
        }

        /// <summary>
        /// This method will give the key corresponding to folder name or folder type
        /// </summary>
        /// <param name="p_FolderObj">Folder object</param>
        /// <returns>Icon Key</returns>
        private string GetFolderIconKey(Folder p_FolderObj)
        {
            String _IconKey = "";
            try
            {
                String _FolderName = p_FolderObj.m_strFolderName;
                // Folder names are tested first, as exact case-sensitive matches. A folder named
                // "Inbox" gets the inbox icon whatever its type, while one named "inbox" falls
                // through to the type test.
                switch (_FolderName)
                {
                    case "Inbox":
                        _IconKey = Strings.IconKeys.Inbox;
                        break;

                    case "Outbox":
                        _IconKey = Strings.IconKeys.Outbox;
                        break;

                    case "Sent Items":
                        _IconKey = Strings.IconKeys.SentItems;
                        break;

                    case "Drafts":
                        _IconKey = Strings.IconKeys.Drafts;
                        break;

                    case "Junk E-mail":
                        _IconKey = Strings.IconKeys.JunkEmail;
                        break;

                    case "Deleted Items":
                        _IconKey = Strings.IconKeys.DeletedItems;
                        break;

                    case "Contacts":
                        _IconKey = Strings.IconKeys.Contacts;
                        break;

                    case "Journal":
                        _IconKey = Strings.IconKeys.Journal;
                        break;

                    case "Notes":
                        _IconKey = Strings.IconKeys.Notes;
                        break;

                    case "Tasks":
                        _IconKey = Strings.IconKeys.Tasks;
                        break;

                    case "Calendar":
                        _IconKey = Strings.IconKeys.Calendar;
                        break;

                    case "Search Root":
                        _IconKey = Strings.IconKeys.SearchRoot;
                        break;

                    default:
                        // Fallback by type: a mail folder named "Archive" gets the plain folder
                        // icon, and a contacts folder with a custom name still gets the contacts
                        // icon. An unknown type also gets the plain folder icon.
                        switch (p_FolderObj.m_FolderType)
                        {
                            case FolderType.MAIL:
                            case FolderType.OSTMAIL:
                                _IconKey = Strings.IconKeys.FolderIcon;
                                break;
                            case FolderType.CONTACTS:
                                _IconKey = Strings.IconKeys.Contacts;
                                break;
                            case FolderType.JOURNAL:
                                _IconKey = Strings.IconKeys.Journal;
                                break;
                            case FolderType.NOTES:
                                _IconKey = Strings.IconKeys.Notes;
                                break;
                            case FolderType.TASK:
                                _IconKey = Strings.IconKeys.Tasks;
                                break;
                            case FolderType.CALENDER:
                                _IconKey = Strings.IconKeys.Calendar;
                                break;
                            default:
                                _IconKey = Strings.IconKeys.FolderIcon;
                                break;
                        }

                        break;
                }
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderIconKey", _Ex);
            }
            return _IconKey;
        }     
     
        /// <summary>
        /// Get n recursively search particular node from the give set of parent nodes
        /// </summary>
        /// <param name="p_RootNode">Parent Node</param>
        /// <param name="p_NodeName">Node to be searched</param>
        /// <returns>The node corresponding to the name if exists else null</returns>
        private TreeNode GetNode(TreeName p_TreeName, TreeNode p_RootNode, String p_NodeName, bool p_SearchAllChildren)
        {
            // With a root given, only that root's descendants are searched, to any depth when the
            // flag is true. With no root, the top level of the named tree is searched, which is
            // where file roots are. Matching is on node Name, and when several nodes share a key
            // the first one found is returned.
            TreeNode[] RetNodes = null;
            try
            {
                if (p_RootNode != null)
                {
                    RetNodes = p_RootNode.Nodes.Find(p_NodeName, p_SearchAllChildren);
                }
                else
                {
                    switch (p_TreeName)
                    {
                        case TreeName.sysTreeView_Mails:
                            RetNodes = this.sysTreeView_Mails.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_FolderList:
                            RetNodes = this.sysTreeView_FolderList.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_Calendar:
                            RetNodes = this.sysTreeView_Calendar.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_Contacts:
                            RetNodes = this.sysTreeView_Contacts.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_Notes:
                            RetNodes = this.sysTreeView_Notes.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_Tasks:
                            RetNodes = this.sysTreeView_Tasks.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                        case TreeName.sysTreeView_Journal:
                            RetNodes = this.sysTreeView_Journal.Nodes.Find(p_NodeName, p_SearchAllChildren);
                            break;
                    }
                }
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "GetRootNode", _Ex);
            }
            // An empty result becomes null, which lets AddFolderNodeInTreeView tell a missing
            // parent apart and fall back to the mailbox node.
            if (RetNodes.Length == 0)
                return null;
            return RetNodes[0];
        }

        private void sysTreeView_Mails_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    // All type trees share TreeNodeAfterSelect. The TreeName only decides which
                    // view name the checked state is stored under.
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Mails, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Mails_AfterSelect", exception);
            }
        }
        /// <summary>
        /// THis method gets the unique folder id which is concanated with the reader id, mailbox id and also parent folder id.
        /// </summary>
        /// <param name="p_Folder"> Folder Obj </param>
        /// <returns></returns>
        private string GetParentUniqueFoldId(Folder p_Folder)
        {
            try
            {
                // Worked example: reader id "R", mailbox id "M" and parent id "P" give "R_M_P".
                // When the parent id equals the mailbox id, the parent part is left out, giving
                // "R_M". With an empty reader id the result starts with "_", as in "_M_P". The
                // string is looked up as a node Name to find the folder's parent.
                String _UniqueId = string.Empty;
                if (!string.IsNullOrEmpty(p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
                    _UniqueId = p_Folder.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (!string.IsNullOrEmpty(p_Folder.m_objFolderID.m_objMailboxId.m_strMailboxID))
                    _UniqueId = _UniqueId + "_" + p_Folder.m_objFolderID.m_objMailboxId.m_strMailboxID;
                if (!string.IsNullOrEmpty(p_Folder.m_parentFolderID) &&
                    p_Folder.m_parentFolderID != p_Folder.m_objFolderID.m_objMailboxId.m_strMailboxID)
                    _UniqueId = _UniqueId + "_" + p_Folder.m_parentFolderID;
                return _UniqueId;
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "GetParentUniqueFoldId", _Ex);
            }
            // null is returned only when reading the id chain throws.
            return null;
        }
        /// <summary>
        /// This method adds the node to root depending on FOLDER TYPE
        /// </summary>
        /// <param name="p_FldrNode">Node to be added</param>
        /// <param name="p_NodeInfoObj">Node info obj</param>
        private void AddFolderNodeInTreeView(TreeNode p_FldrNode, NodeInfo p_NodeInfoObj)
        {
            try
            {
                // Each tree is searched in two steps: the file root by FilePath at the top level,
                // then the parent by FldrID anywhere below that root.
                var fldrObj = (Folder)p_NodeInfoObj.Fldr;
                string FldrID = GetParentUniqueFoldId(fldrObj);
                TreeNode RootNode;
                TreeNode ParentNode;
                // The folder type picks one of six trees. A type not listed adds the node to none
                // of them, but the Folder List copy below is still made and added.
                switch (fldrObj.m_FolderType)
                { 
                    case FolderType.MAIL:
                    case FolderType.OSTMAIL:
                        RootNode = GetNode(TreeName.sysTreeView_Mails, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Mails, RootNode, FldrID, true);
                        // When no node has the parent id, the folder goes directly under its
                        // mailbox node.
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Mails, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        // A TreeNode can belong to only one tree, which is why the node added here
                        // and the Folder List entry below are separate objects.
                        ParentNode.Nodes.Add(p_FldrNode);
                        // ExpandAll runs after each add, so the whole tree stays open and new
                        // folders are visible as they arrive.
                        sysTreeView_Mails.ExpandAll();
                        break;
                    case FolderType.CALENDER:
                        RootNode = GetNode(TreeName.sysTreeView_Calendar, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Calendar, RootNode, FldrID, true);
                        // When no node has the parent id, the folder goes directly under its
                        // mailbox node.
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Calendar, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        ParentNode.Nodes.Add(p_FldrNode);
                        sysTreeView_Calendar.ExpandAll();
                        break;
                    case FolderType.CONTACTS:
                        RootNode = GetNode(TreeName.sysTreeView_Contacts, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Contacts, RootNode, FldrID, true);
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Contacts, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        ParentNode.Nodes.Add(p_FldrNode);
                        sysTreeView_Contacts.ExpandAll();
                        break;
                    case FolderType.NOTES:
                        RootNode = GetNode(TreeName.sysTreeView_Notes, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Notes, RootNode, FldrID, true);
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Notes, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        ParentNode.Nodes.Add(p_FldrNode);
                        sysTreeView_Notes.ExpandAll();
                        break;
                    case FolderType.TASK:
                        RootNode = GetNode(TreeName.sysTreeView_Tasks, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Tasks, RootNode, FldrID, true);
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Tasks, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        ParentNode.Nodes.Add(p_FldrNode);
                        sysTreeView_Tasks.ExpandAll();
                        break;
                    case FolderType.JOURNAL:
                        RootNode = GetNode(TreeName.sysTreeView_Journal, null, p_NodeInfoObj.FilePath, false);
                        ParentNode = GetNode(TreeName.sysTreeView_Journal, RootNode, FldrID, true);
                        if (ParentNode == null)
                        {
                            ParentNode = GetNode(TreeName.sysTreeView_Journal, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                        }
                        ParentNode.Nodes.Add(p_FldrNode);
                        sysTreeView_Journal.ExpandAll();
                        break;
                }
                // Only the listed NodeInfo fields are copied; Processed starts fresh in the Folder
                // List copy.
                var flNode = new TreeNode();
                flNode.Name = p_FldrNode.Name;
                flNode.Text = p_FldrNode.Text;
                flNode.ImageKey = p_FldrNode.ImageKey;
                flNode.SelectedImageKey = p_FldrNode.SelectedImageKey;
                var srcNdInfo = (NodeInfo)p_FldrNode.Tag;
                var ndInfo = new NodeInfo();
                ndInfo.FilePath = srcNdInfo.FilePath;
                ndInfo.Fldr = srcNdInfo.Fldr;
                ndInfo.IsCntUpdated = srcNdInfo.IsCntUpdated;
                ndInfo.NodeText = srcNdInfo.NodeText;
                ndInfo.Nodetype = srcNdInfo.Nodetype;
                flNode.Tag = ndInfo;
                RootNode = GetNode(TreeName.sysTreeView_FolderList, null, p_NodeInfoObj.FilePath, false);
                ParentNode = GetNode(TreeName.sysTreeView_FolderList, RootNode, FldrID, true);
                if (ParentNode == null)
                {
                    ParentNode = GetNode(TreeName.sysTreeView_FolderList, RootNode, fldrObj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                }
                // The copy goes under the same parent id in the Folder List, so that tree shows
                // folders of every type in one hierarchy.
                ParentNode.Nodes.Add(flNode);
                sysTreeView_FolderList.ExpandAll();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "AddFolderNodeInTreeView", exception);
            }
        }

        private void DeepClone(TreeNode p_TreeNode)
        {
        }

        /// <summary>
        /// This method adds root node in tree view
        /// </summary>
        /// <param name="p_NodeinfoObj">Obj container class obj</param>
        internal void AddFolderToTreeView(NodeInfo p_NodeinfoObj)
        {
            try
            {
                var _Node = new TreeNode();
                // Three node kinds build three levels. A FileNode becomes a top-level root in all
                // seven trees, a Mailbox goes under that root in all seven, and a Folder goes into
                // the tree for its type and into the Folder List. Roots must therefore be added
                // before their mailboxes, and mailboxes before their folders.
                if (p_NodeinfoObj.Nodetype == NodeType.Folder)
                {
                    var _FldrObj = (Folder)p_NodeinfoObj.Fldr;
                    String uniqueKey = _FldrObj.m_objFolderID.GetUniqueFolderID();
                    // The last "_"-separated part of the unique id is dropped to form the node
                    // Name. For example, "R_M_F_7" becomes "R_M_F". SetFolderItemCount trims the
                    // same way, so the two must stay in step.
                    _Node.Name = uniqueKey.Remove(uniqueKey.LastIndexOf('_'));
                    _Node.Text = _FldrObj.m_strFolderName;
                    _Node.Tag = p_NodeinfoObj;
                    // A folder's icon comes from its name or type. The same key is used for the
                    // normal and the selected image, so the icon does not change when the node is
                    // selected.
                    _Node.ImageKey = GetIconKey(p_NodeinfoObj.Nodetype, _FldrObj);
                    _Node.SelectedImageKey = _Node.ImageKey;
                    AddFolderNodeInTreeView(_Node, p_NodeinfoObj);
                }
                else if (p_NodeinfoObj.Nodetype == NodeType.Mailbox)
                {
                    // The mailbox node's Name is its unique id. This is the id
                    // AddFolderNodeInTreeView falls back to when a folder's parent is not found,
                    // so top-level folders land under this node.
                    var _mailBox = (Mailbox)p_NodeinfoObj.Fldr;
                    _Node.Name = _mailBox.m_objMailboxID.GetUniqueID();
                    _Node.Text = _mailBox.m_strMailboxName;
                    _Node.Tag = p_NodeinfoObj;
                    _Node.ImageKey = GetIconKey(p_NodeinfoObj.Nodetype, null);
                    _Node.SelectedImageKey = _Node.ImageKey;
                    // The original node goes to the Folder List and clones go to the other six
                    // trees, since one node cannot belong to two trees.
                    TreeNode _RootNode = GetNode(TreeName.sysTreeView_FolderList, null, p_NodeinfoObj.FilePath, false);
                    _RootNode.Nodes.Add(_Node);
                    _RootNode = GetNode(TreeName.sysTreeView_Mails, null, p_NodeinfoObj.FilePath, false);
                    // The clones share the same NodeInfo object in Tag, so the Processed and count
                    // flags of a mailbox are common to every tree.
                    TreeNode _RootNode1 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode1);
                    _RootNode = GetNode(TreeName.sysTreeView_Calendar, null, p_NodeinfoObj.FilePath, false);
                    TreeNode _RootNode2 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode2);
                    _RootNode = GetNode(TreeName.sysTreeView_Contacts, null, p_NodeinfoObj.FilePath, false);
                    TreeNode _RootNode3 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode3);
                    _RootNode = GetNode(TreeName.sysTreeView_Notes, null, p_NodeinfoObj.FilePath, false);
                    TreeNode _RootNode4 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode4);
                    _RootNode = GetNode(TreeName.sysTreeView_Tasks, null, p_NodeinfoObj.FilePath, false);
                    TreeNode _RootNode5 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode5);
                    _RootNode = GetNode(TreeName.sysTreeView_Journal, null, p_NodeinfoObj.FilePath, false);
                    TreeNode _RootNode6 = (TreeNode)_Node.Clone();
                    _RootNode.Nodes.Add(_RootNode6);
                }
                else if (p_NodeinfoObj.Nodetype == NodeType.FileNode)
                {
                    // The path is both the text and the Name, so any later lookup by FilePath at
                    // the top level finds this root.
                    _Node.Text = p_NodeinfoObj.FilePath;
                    _Node.Name = p_NodeinfoObj.FilePath;
                    _Node.Tag = p_NodeinfoObj;
                    _Node.ImageKey = GetIconKey(p_NodeinfoObj.Nodetype, null);
                    _Node.SelectedImageKey = _Node.ImageKey;
                    sysTreeView_Mails.Nodes.Add(_Node);
                    // Each tree selects its new root. If AfterSelect is raised for it, the select
                    // handlers return early for a file node, so nothing is loaded.
                    sysTreeView_Mails.SelectedNode = _Node;
                    TreeNode _RootNode1 = (TreeNode)_Node.Clone();
                    sysTreeView_Calendar.Nodes.Add(_RootNode1);
                    sysTreeView_Calendar.SelectedNode = _RootNode1;
                    TreeNode _RootNode2 = (TreeNode)_Node.Clone();
                    sysTreeView_Contacts.Nodes.Add(_RootNode2);
                    sysTreeView_Contacts.SelectedNode = _RootNode2;
                    TreeNode _RootNode3 = (TreeNode)_Node.Clone();
                    sysTreeView_Notes.Nodes.Add(_RootNode3);
                    sysTreeView_Notes.SelectedNode = _RootNode3;
                    TreeNode _RootNode4 = (TreeNode)_Node.Clone();
                    sysTreeView_Tasks.Nodes.Add(_RootNode4);
                    sysTreeView_Tasks.SelectedNode = _RootNode4;
                    TreeNode _RootNode5 = (TreeNode)_Node.Clone();
                    sysTreeView_FolderList.Nodes.Add(_RootNode5);
                    sysTreeView_FolderList.SelectedNode = _RootNode5;
                    TreeNode _RootNode6 = (TreeNode)_Node.Clone();
                    sysTreeView_Journal.Nodes.Add(_RootNode6);
                    sysTreeView_Journal.SelectedNode = _RootNode6;
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "AddNodeToTreeView", exception);
            }
        }
        /// <summary>
        /// This method updates the folder name in export progress window
        /// </summary>
        /// <param name="p_FolderNm"></param>
        internal void UpdateFolderNmInExpPrg(String p_FolderNm)
        {
            try
            {
                OutlookStyleUIPresenterObj.UpdateFolderNmInExpPrg(p_FolderNm);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", exception);
            }
        }

        /// <summary>
        /// This method updates the item count in export progress window
        /// </summary>
        /// <param name="p_ItemCnt"></param>
        internal void UpdateItmCntInExpPrg(String p_ItemCnt)
        {
            try
            {
                // Item counts and folder names for the export progress window both go through the
                // presenter; this form only passes them on and logs failures.
                OutlookStyleUIPresenterObj.UpdateItemCntInExpPrg(p_ItemCnt);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "UpdateItmCtInExpPrg", exception);
            }
        }

        internal void SetScanProgress(int p_Percent)
        {
            try
            {
                // This form's own bar is set through ScanProgress and ShowProgress; this call
                // hands the percentage to the presenter as given.
                OutlookStyleUIPresenterObj.SetScanProgress(p_Percent);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "SetProgress", exception);
            }
        }

        internal DialogResult ShowMessage(String p_Message, Choice p_Type, IconType p_IconType)
        {
            // Ignore is the value returned when the alert throws, so it stands for "no answer"
            // here.
            DialogResult ShowMsgRslt = DialogResult.Ignore;
            try
            {
                ShowMsgRslt = PrinoVex.Gadgets.Util.ShowAlert(Strings.Company, Strings.Product, p_Message, p_Type, p_IconType);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ShowMessage", exception);
            }
            return ShowMsgRslt;
        }

        internal void InitializeAllViews()
        {
            try
            {
                // Mail is not in this list. The other five view pairs are prepared with false,
                // whereas a panel click passes true for the same pairs.
                NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "CalendarsViewUserControl", "CalendarViewUserControl" }, false);
                NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "ContactsViewUserControl", "ContactViewUserControl" }, false);
                NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "NotesViewUserControl", "NoteViewUserControl" }, false);
                NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "TasksViewUserControl", "TaskViewUserControl" }, false);
                NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { "JournalsViewUserControl", "JournalViewUserControl" }, false);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "InitializeAllViews", exception);
            }
        }

        /// <summary>
        /// Returns the folder object stored in the Folder List node with the given id, under the
        /// root for the file. Returns null when the lookup fails.
        /// </summary>
        internal object GetFolderFromFolderList(String p_strUniqueFoldId, String p_FilePath)
        {
            try
            {
                TreeNode RootNode = null, ndRt;
                NodeInfo ndInfo = null;
                // The file root is found by path at the top level, then the folder by its id
                // anywhere below it. An id that matches nothing makes the Tag read throw, which
                // leads to the null return.
                RootNode = GetNode(TreeName.sysTreeView_FolderList, null, p_FilePath, false);
                ndRt = GetNode(TreeName.sysTreeView_FolderList, RootNode, p_strUniqueFoldId, true);
                ndInfo = (NodeInfo)ndRt.Tag;
                return ndInfo.Fldr;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderFromFolderList", exception);
            }
            return null;
        }

        /// <summary>
        /// THis method checks and returns the folder object to be filled.
        /// </summary>
        /// <param name="p_FolderIDObj"></param>
        /// <param name="p_FilePath"></param>
        /// <returns></returns>
        internal object GetFolderFromTreeView(FolderID p_FolderIDObj, String p_FilePath)
        {
            try
            {
                TreeNode RootNode = null, ndRt;
                NodeInfo ndInfo = null;
                // m_FolderType is an int on FolderID, so each case casts the enum value. A type
                // not listed leaves ndInfo null; the return then throws, and null comes back after
                // logging.
                switch (p_FolderIDObj.m_FolderType)
                {
                    case (int)FolderType.MAIL:
                    case (int)FolderType.OSTMAIL:
                        RootNode = GetNode(TreeName.sysTreeView_Mails, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Mails, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                    case (int)FolderType.CALENDER:
                        RootNode = GetNode(TreeName.sysTreeView_Calendar, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Calendar, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                    case (int)FolderType.CONTACTS:
                        RootNode = GetNode(TreeName.sysTreeView_Contacts, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Contacts, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                    case (int)FolderType.TASK:
                        RootNode = GetNode(TreeName.sysTreeView_Tasks, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Tasks, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                    case (int)FolderType.NOTES:
                        RootNode = GetNode(TreeName.sysTreeView_Notes, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Notes, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                    case (int)FolderType.JOURNAL:
                        RootNode = GetNode(TreeName.sysTreeView_Journal, null, p_FilePath, false);
                        ndRt = GetNode(TreeName.sysTreeView_Journal, RootNode, p_FolderIDObj.m_strFolderID, true);
                        ndInfo = (NodeInfo)ndRt.Tag;
                        break;
                }
                return ndInfo.Fldr;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderFromTreeView", exception);
            }
            return null;
        }

        /// <summary>
        /// Appends the item count to the folder's node text, once. For example, "Inbox" with 12
        /// items becomes "Inbox (12)". The Folder List copy is then updated the same way.
        /// </summary>
        internal void SetFolderItemCount(FolderID p_FolderID, string p_filePath, uint p_ItemCnt)
        {
            try
            {
                string strUniqueId = p_FolderID.GetUniqueFolderID();
                // Same trimming as in AddFolderToTreeView, so the id matches the node Name.
                strUniqueId = strUniqueId.Remove(strUniqueId.LastIndexOf('_'));
                var _FolderType = (FolderType)p_FolderID.m_FolderType;
                // Plain decimal text, so a count of 0 gives " (0)" and 1500 gives " (1500)".
                var _ItemCount = Convert.ToString(p_ItemCnt);
                TreeNode RootNode = null, UpdtNode = null;
                NodeInfo ndInfo = null;
                switch (_FolderType)
                {
                    case FolderType.MAIL:
                    case FolderType.OSTMAIL:
                        RootNode = GetNode(TreeName.sysTreeView_Mails, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Mails, RootNode, strUniqueId, true);
                        break;
                    case FolderType.CALENDER:
                        RootNode = GetNode(TreeName.sysTreeView_Calendar, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Calendar, RootNode, strUniqueId, true);
                        break;
                    case FolderType.CONTACTS:
                        RootNode = GetNode(TreeName.sysTreeView_Contacts, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Contacts, RootNode, strUniqueId, true);
                        break;
                    case FolderType.NOTES:
                        RootNode = GetNode(TreeName.sysTreeView_Notes, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Notes, RootNode, strUniqueId, true);
                        break;
                    case FolderType.TASK:
                        RootNode = GetNode(TreeName.sysTreeView_Tasks, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Tasks, RootNode, strUniqueId, true);
                        break;
                    case FolderType.JOURNAL:
                        RootNode = GetNode(TreeName.sysTreeView_Journal, null, p_filePath, false);
                        UpdtNode = GetNode(TreeName.sysTreeView_Journal, RootNode, strUniqueId, true);
                        break;
                }
                ndInfo = (NodeInfo)UpdtNode.Tag;
                // IsCntUpdated makes the update happen once per node, so repeated scans do not
                // append "(12) (12)".
                if (ndInfo != null && ndInfo.IsCntUpdated)
                    return;
                ndInfo.IsCntUpdated = true;
                if (UpdtNode != null)
                {
                    // NodeText holds the text saved before " (processing...)" was added, so the
                    // count replaces that suffix instead of being appended after it.
                    if (!string.IsNullOrEmpty(ndInfo.NodeText))
                        UpdtNode.Text = ndInfo.NodeText + " (" + _ItemCount + ")";
                    else
                        UpdtNode.Text = UpdtNode.Text + " (" + _ItemCount + ")";
                }
                // The Folder List node has its own NodeInfo, so its flag is checked separately.
                RootNode = null;
                UpdtNode = null;
                RootNode = GetNode(TreeName.sysTreeView_FolderList, null, p_filePath, false);
                UpdtNode = GetNode(TreeName.sysTreeView_FolderList, RootNode, strUniqueId, true);
                ndInfo = (NodeInfo)UpdtNode.Tag;
                if (ndInfo != null && ndInfo.IsCntUpdated)
                    return;
                ndInfo.IsCntUpdated = true;
                if (UpdtNode != null)
                {
                    if (!string.IsNullOrEmpty(ndInfo.NodeText))
                        UpdtNode.Text = ndInfo.NodeText + " (" + _ItemCount + ")";
                    else
                        UpdtNode.Text = UpdtNode.Text + " (" + _ItemCount + ")";
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "SetFolderItemCount", exception);
            }
        }

        private void SetTreeViewDrawModeToOwnerDrawn(SysTreeView p_TreeView)
        {
            // Writes DrawMode only when it differs, so calling this again on a tree that is
            // already owner-drawn does not reassign the property.
            if (p_TreeView.DrawMode != TreeViewDrawMode.OwnerDrawText)
                p_TreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        internal void SetStatus(string p_Status)
        {
            try
            {
                // The presenter passes only the number; the " Items" suffix is added here.
                sysLabel_Status.Text = p_Status + " Items";
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "SetStatus", _Ex);
            }
        }

        internal void ExpandAllTrees()
        {
            try
            {
                // The seven trees are expanded in turn; an exception on one stops the rest and is
                // logged.
                sysTreeView_Mails.ExpandAll();
                sysTreeView_Calendar.ExpandAll();
                sysTreeView_Contacts.ExpandAll();
                sysTreeView_Notes.ExpandAll();
                sysTreeView_Tasks.ExpandAll();
                sysTreeView_Journal.ExpandAll();
                sysTreeView_FolderList.ExpandAll();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ExpandAllTrees", exception);
            }
        }

        /// <summary>
        /// Sets the check mark of the selected node from code. The AfterCheck handlers ignore
        /// changes that are not made by mouse, so this does not call back into the presenter.
        /// </summary>
        internal void CheckSelectedTreeViewNode(TreeName p_sysTree, Boolean p_Checked)
        {
            try
            {
                switch (p_sysTree)
                {
                    case TreeName.sysTreeView_Mails:
                        // A null tree or a tree with no selected node is skipped without error.
                        if (sysTreeView_Mails != null && sysTreeView_Mails.SelectedNode != null)
                        {
                            sysTreeView_Mails.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_Calendar:
                        if (sysTreeView_Calendar != null && sysTreeView_Calendar.SelectedNode != null)
                        {
                            sysTreeView_Calendar.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_Contacts:
                        if (sysTreeView_Contacts != null && sysTreeView_Contacts.SelectedNode != null)
                        {
                            sysTreeView_Contacts.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_Notes:
                        if (sysTreeView_Notes != null && sysTreeView_Notes.SelectedNode != null)
                        {
                            sysTreeView_Notes.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_Tasks:
                        if (sysTreeView_Tasks != null && sysTreeView_Tasks.SelectedNode != null)
                        {
                            sysTreeView_Tasks.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_Journal:
                        if (sysTreeView_Journal != null && sysTreeView_Journal.SelectedNode != null)
                        {
                            sysTreeView_Journal.SelectedNode.Checked = p_Checked;
                        }
                        break;
                    case TreeName.sysTreeView_FolderList:
                        if (sysTreeView_FolderList != null && sysTreeView_FolderList.SelectedNode != null)
                        {
                            sysTreeView_FolderList.SelectedNode.Checked = p_Checked;
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "CheckSelectedTreeViewNode", exception);
            }
        }

        private void sysTreeView_Calendar_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Calendar, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Calendar_AfterSelect", exception);
            }
        }

        private void sysTreeView_Contacts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Contacts, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Calendar_AfterSelect", exception);
            }
        }

        private void sysTreeView_Tasks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Tasks, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Tasks_AfterSelect", exception);
            }
        }

        private void sysTreeView_Notes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Notes, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Notes_AfterSelect", exception);
            }
        }

        /// <summary>
        /// Loads a folder when it is selected. On its first load, " (processing...)" is added to
        /// the text and the original text is kept in NodeText, so SetFolderItemCount can put the
        /// count in its place.
        /// </summary>
        private void TreeNodeAfterSelect(NodeInfo p_NodeInfoObj, TreeName p_sysTree, TreeViewEventArgs e)
        {
            try
            {
                // Worked example: the first time "Inbox" is selected, "Inbox" is saved in
                // NodeText, Processed is set, and the node shows "Inbox (processing...)". When
                // SetFolderItemCount later reports 12, the text becomes "Inbox (12)". Selecting it
                // again after that adds nothing, because IsCntUpdated is set.
                if (p_NodeInfoObj.Nodetype == NodeType.FileNode || p_NodeInfoObj.Nodetype == NodeType.Mailbox)
                    return;
                // Processed stops the suffix from being added twice if the folder is selected
                // again before its count arrives.
                if (!p_NodeInfoObj.Processed && !p_NodeInfoObj.IsCntUpdated)
                {
                    p_NodeInfoObj.NodeText = e.Node.Text;
                    p_NodeInfoObj.Processed = true;
                    e.Node.Text = e.Node.Text + " (processing...)";
                }
                // The tree name maps to the list view whose check box state is stored. The Folder
                // List has no case, because its own AfterSelect handler picks the view by folder
                // type and does not call this method.
                switch (p_sysTree)
                {
                    case TreeName.sysTreeView_Mails:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("MailsViewUserControl", e.Node.Checked);
                        break;
                    case TreeName.sysTreeView_Calendar:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("CalendarsViewUserControl", e.Node.Checked);
                        break;
                    case TreeName.sysTreeView_Contacts:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("ContactsViewUserControl", e.Node.Checked);
                        break;
                    case TreeName.sysTreeView_Notes:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("NotesViewUserControl", e.Node.Checked);
                        break;
                    case TreeName.sysTreeView_Tasks:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("TasksViewUserControl", e.Node.Checked);
                        break;
                    case TreeName.sysTreeView_Journal:
                        OutlookStyleUIPresenterObj.StoreCkBoxValue("JournalsViewUserControl", e.Node.Checked);
                        break;
                }
                // The checked state is stored before the items are requested, so the list view can
                // show whether the folder is checked.
                OutlookStyleUIPresenterObj.GetFolderItems(p_NodeInfoObj.Fldr);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "TreeNodeAfterSelect", exception);
            }
        }

        /// <summary>
        /// The Folder List holds every folder type, so selecting a node first switches to the list
        /// and detail views for that type and then loads the folder.
        /// </summary>
        private void sysTreeView_FolderList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // A selection made from code, such as after roots are added, also loads the folder
                // here. The AfterCheck handlers, by contrast, ignore changes made from code.
                if (e.Node.IsSelected)
                {
                    var nodeInfo = (NodeInfo)e.Node.Tag;
                    if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
                        return;
                    if (!nodeInfo.Processed && !nodeInfo.IsCntUpdated)
                    {
                        nodeInfo.NodeText = e.Node.Text;
                        nodeInfo.Processed = true;
                        e.Node.Text = e.Node.Text + " (processing...)";
                    }
                    var currFolder = (Folder)nodeInfo.Fldr;
                    // Index 0 names the list view and index 1 the detail view. For a type not
                    // listed, both stay null and are passed on that way.
                    var switchTo = new string[2];
                    switch (currFolder.m_FolderType)
                    {
                        case FolderType.MAIL:
                        case FolderType.OSTMAIL:
                            switchTo[0] = "MailsViewUserControl";
                            switchTo[1] = "MailViewUserControl";
                            break;
                        case FolderType.CALENDER:
                            switchTo[0] = "CalendarsViewUserControl";
                            switchTo[1] = "CalendarViewUserControl";
                            break;
                        case FolderType.CONTACTS:
                            switchTo[0] = "ContactsViewUserControl";
                            switchTo[1] = "ContactViewUserControl";
                            break;
                        case FolderType.TASK:
                            switchTo[0] = "TasksViewUserControl";
                            switchTo[1] = "TaskViewUserControl";
                            break;
                        case FolderType.NOTES:
                            switchTo[0] = "NotesViewUserControl";
                            switchTo[1] = "NoteViewUserControl";
                            break;
                        case FolderType.JOURNAL:
                            switchTo[0] = "JournalsViewUserControl";
                            switchTo[1] = "JournalViewUserControl";
                            break;
                    }
                    // Views are switched first and the folder is loaded second, so the list view
                    // for this type is current when GetFolderItems runs.
                    NavigatorViewPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(switchTo, true);
                    OutlookStyleUIPresenterObj.GetFolderItems(currFolder);
                    // A mouse selection also passes on the checked state; selection made from code
                    // does not.
                    if (e.Action == TreeViewAction.ByMouse)
                        OutlookStyleUIPresenterObj.CheckCkBox(switchTo[0], e.Node.Checked);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_FolderList_AfterSelect", exception);
            }
        }

        private void sysTreeView_Journal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (e.Node.IsSelected)
                {
                    TreeNodeAfterSelect(nodeInfo, TreeName.sysTreeView_Journal, e);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeViewJournal_AfterSelect", exception);
            }
        }

        /// <summary>
        /// Occurs after a check box on a node changes state.
        /// </summary>
        /// <param name="sender">The control that raised the event.</param>
        /// <param name="e">Provides data for the AfterCheck event.</param>
        private void sysTreeView_Mails_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                // Example: with Inbox selected, a click on the box of Drafts only selects Drafts,
                // and that selection loads it. A second click on the Drafts box then goes to the
                // presenter with the new Checked value.
                if (sysTreeView_Mails.SelectedNode == null || (sysTreeView_Mails.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Mails.SelectedNode = e.Node;
                else
                    OutlookStyleUIPresenterObj.CheckCkBox("MailsViewUserControl", e.Node.Checked);

            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Mails_AfterCheck", exception);
            }
        }

        /// <summary>
        /// A check on a file or mailbox node turns on cascading to child nodes, and from then on
        /// folder checks also cascade. The flag is never reset here.
        /// </summary>
        private void ProcessAfterCheck(TreeNode p_TreeNdObj)
        {
            try
            {
                var nodeInfo = (NodeInfo)p_TreeNdObj.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox)
                {
                    m_AffectChildNodes = true;
                    CheckChildNodes(p_TreeNdObj, p_TreeNdObj.Checked);
                }
                else if (nodeInfo.Nodetype == NodeType.Folder)
                {
                    if (m_AffectChildNodes)
                    {
                        CheckChildNodes(p_TreeNdObj, p_TreeNdObj.Checked);
                    }
                    // Only folder nodes reach the presenter, with their NodeInfo and new state;
                    // checks on file and mailbox nodes stop after the cascade.
                    OutlookStyleUIPresenterObj.SelectMailFolder((NodeInfo)p_TreeNdObj.Tag, p_TreeNdObj.Checked);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ProcessAfterCheck", exception);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu passes no item, and Export hands what it is given to the presenter
                // unchanged.
                Export(null);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", exception);
            }
        }

        private void sysTreeView_Calendar_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                if (sysTreeView_Calendar.SelectedNode == null || (sysTreeView_Calendar.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Calendar.SelectedNode = e.Node;
                else
                    OutlookStyleUIPresenterObj.CheckCkBox("CalendarsViewUserControl", e.Node.Checked);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Calendar_AfterCheck", exception);
            }
        }

        private void sysTreeView_Contacts_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                if (sysTreeView_Contacts.SelectedNode == null || (sysTreeView_Contacts.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Contacts.SelectedNode = e.Node;
                else
                    OutlookStyleUIPresenterObj.CheckCkBox("ContactsViewUserControl", e.Node.Checked);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Contacts_AfterCheck", exception);
            }
        }

        private void sysTreeView_Tasks_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                if (sysTreeView_Tasks.SelectedNode == null || (sysTreeView_Tasks.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Tasks.SelectedNode = e.Node;
                else
                    OutlookStyleUIPresenterObj.CheckCkBox("TasksViewUserControl", e.Node.Checked);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Tasks_AfterCheck", exception);
            }
        }

        private void sysTreeView_Notes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.ByMouse) return;

                var nodeInfo = (NodeInfo)e.Node.Tag;
                if (nodeInfo.Nodetype == NodeType.FileNode || nodeInfo.Nodetype == NodeType.Mailbox) return;

                if (sysTreeView_Notes.SelectedNode == null || (sysTreeView_Notes.SelectedNode.Name != e.Node.Name))
                    sysTreeView_Notes.SelectedNode = e.Node;
                else
                    OutlookStyleUIPresenterObj.CheckCkBox("NotesViewUserControl", e.Node.Checked);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Notes_AfterCheck", exception);
            }
        }

        /// <summary>
        /// The panes are placed side by side, with the splitter in the middle of the current width.
        /// </summary>
        private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                nonFlickerSplitContainer.Orientation = Orientation.Vertical;
                // Orientation is set before the distance, so the distance is measured along the
                // new axis. A width of 684 puts the splitter at 342.
                nonFlickerSplitContainer.SplitterDistance = nonFlickerSplitContainer.Width / 2;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "verticalToolStripMenuItem_Click", exception);
            }
        }

        /// <summary>
        /// The panes are stacked, with the splitter in the middle of the current height.
        /// </summary>
        private void horizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                nonFlickerSplitContainer.Orientation = Orientation.Horizontal;
                // Same order as the vertical case; a height of 476 puts the splitter at 238.
                nonFlickerSplitContainer.SplitterDistance = nonFlickerSplitContainer.Height / 2;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "horizontalToolStripMenuItem_Click", exception);
            }
        }

        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                PrinoVex.Gadgets.Util.ShowAboutUs(Strings.Company, Strings.Product, "1.0.0.0", Strings.ProductWebsite);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "horizontalToolStripMenuItem_Click", exception);
            }
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The help file is resolved relative to the current directory. Failures are
                // logged.
                Help.ShowHelp(this, "Help.pdf");
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "helpContentsToolStripMenuItem_Click", exception);
            }
        }

        private void toolStripBtn_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormClosing, so the exit confirmation, the cleanup of temporary
                // data and the process exit all run from there.
                Close();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "toolStripBtn_Exit_Click", exception);
            }
        }

        /// <summary>
        /// Deletes the temporary mail, attachment and preview folders, together with their
        /// contents. The first failing delete stops the remaining ones and is logged.
        /// </summary>
        private void ClearTempData()
        {
            // This path is built from the drive root of the assembly, not its folder; for an
            // assembly in C:\App it is C:\Preview.
            String _PreviewPath = Path.Combine(Path.GetPathRoot(Assembly.GetExecutingAssembly().Location), "Preview");
            try
            {
                // Each folder is tested first, so a missing one is skipped quietly. The true
                // argument deletes the folder together with everything in it.
                if (Directory.Exists(UserInput.TempMailPath))
                {
                    Directory.Delete(UserInput.TempMailPath, true);
                }
                if (Directory.Exists(MessageClassLic.str_AttachmentSavePath))
                    Directory.Delete(MessageClassLic.str_AttachmentSavePath, true);
                if (Directory.Exists(MessageClassLic.str_AppFilePreviewPath))
                    Directory.Delete(MessageClassLic.str_AppFilePreviewPath, true);
                if (Directory.Exists(_PreviewPath))
                    Directory.Delete(_PreviewPath, true);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ClearTempData", exception);
            }
        }

        private void toolStripBtn_AddFile_Click(object sender, EventArgs e)
        {
            try
            {
                OutlookStyleUIPresenterObj.addFileToolStripMenuItem_Click();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "toolStripBtn_AddFile_Click", exception);
            }
        }

        private void toolStripBtn_Export_Click(object sender, EventArgs e)
        {
            try
            {
                Export(null);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "toolStripBtn_Export_Click", exception);
            }
        }

        private void toolStripBtn_Activate_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is modal and receives IsReleaseBuild as Load set it from the
                // settings.
                var objSysActivation = new PrinoVexLicenseGenerater.SysActivation(ClassObjects.ResourceStrManager, IsReleaseBuild);
                objSysActivation.ShowDialog();
            }
            catch (Exception ex)
            { LogObj.LogError(CLASS_NAME, "toolStripBtn_Activate_Click", ex); }
        }

        private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var objSysActivation = new PrinoVexLicenseGenerater.SysActivation(ClassObjects.ResourceStrManager, IsReleaseBuild);
                // Same dialog and arguments as the toolbar activation button.
                objSysActivation.ShowDialog();
            }
            catch (Exception ex)
            { LogObj.LogError(CLASS_NAME, "activateToolStripMenuItem_Click", ex); }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Like the toolbar exit button, this goes through FormClosing and its
                // confirmation.
                Close();
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "exitToolStripMenuItem_Click", exception);
            }
        }

        /// <summary>
        /// Asks before closing; answering No cancels the close. On Yes the temporary data is
        /// cleared, a dialog is shown, and the process is ended. Environment.Exit means FormClosed
        /// and any code after this handler never run.
        /// </summary>
        private void OutlookStyleUIView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only No cancels. Any other answer from the Yes/No alert continues to the cleanup
                // and the exit.
                if (DialogResult.No == Util.ShowAlert(Strings.Company, Strings.Product, Common.Message.ASK_EXIT, Choice.YESNO, IconType.QUESTION))
                {
                    e.Cancel = true;
                    return;
                }
                ClearTempData();

                // The dialog is modal, so the process ends only after the user closes it; the
                // temporary folders are already deleted by then.
                View.ViewerProView objView = new View.ViewerProView();
                objView.ShowDialog();

                // The process name is taken from the executing assembly's name, not from the
                // running process object.
                String _ProcessName = Assembly.GetExecutingAssembly().GetName().Name;
                // Only this process is killed; another running instance of the same name is left.
                PrinoVex.Gadgets.Util.FindAndKillProcess(_ProcessName);
                System.Environment.Exit(0);

            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "OutlookStyleUIView_FormClosing", exception);
            }
        }

        /// <summary>
        /// Selects the node under the mouse on right click and offers a Close menu for file nodes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysTreeView_Mails_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right clicks act. The node under the pointer is taken from the tree of the
                // selected panel, not from sender, which is why every tree's MouseClick can
                // forward here unchanged.
                if (e.Button == MouseButtons.Right)
                {
                    TreeNode clckdNd = null;
                    switch (exNavigationBar.SelectedPanel.Name)
                    {
                        case "exNavigationPanel_Mail":
                            clckdNd = sysTreeView_Mails.GetNodeAt(e.X, e.Y);
                            sysTreeView_Mails.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_Calendar":
                            clckdNd = sysTreeView_Calendar.GetNodeAt(e.X, e.Y);
                            sysTreeView_Calendar.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_Contacts":
                            clckdNd = sysTreeView_Contacts.GetNodeAt(e.X, e.Y);
                            sysTreeView_Contacts.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_Tasks":
                            clckdNd = sysTreeView_Tasks.GetNodeAt(e.X, e.Y);
                            sysTreeView_Tasks.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_Notes":
                            clckdNd = sysTreeView_Notes.GetNodeAt(e.X, e.Y);
                            sysTreeView_Notes.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_Journal":
                            clckdNd = sysTreeView_Journal.GetNodeAt(e.X, e.Y);
                            sysTreeView_Journal.SelectedNode = clckdNd;
                            break;
                        case "exNavigationPanel_FolderList":
                            clckdNd = sysTreeView_FolderList.GetNodeAt(e.X, e.Y);
                            sysTreeView_FolderList.SelectedNode = clckdNd;
                            break;
                    }
                    // A right click on empty space gives a null node, and the Tag access then
                    // throws and is logged.
                    var _NodeInfo = (NodeInfo)clckdNd.Tag;
                    // Only file roots get a menu. A right click on a mailbox or folder just moves
                    // the selection there, and for a folder that selection loads it through its
                    // AfterSelect handler.
                    if (_NodeInfo.Nodetype == NodeType.FileNode)
                    {
                        // A new menu is built on every right click, and the Close item is offered
                        // only on file roots. The menu is disposed after it closes.
                        var cmStrp = new ContextMenuStrip();
                        // Disposal is queued with BeginInvoke, so the menu is not disposed while
                        // its own Closed event is still running.
                        cmStrp.Closed += delegate { BeginInvoke((MethodInvoker)cmStrp.Dispose); };
                        var tlStrpMnuItm = new ToolStripMenuItem("Close");
                        tlStrpMnuItm.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.deletered;
                        tlStrpMnuItm.Click += new EventHandler(f_ToolStrpMnuItm_Click);
                        cmStrp.Items.Add(tlStrpMnuItm);
                        // MousePosition is in screen coordinates, which is what this Show overload
                        // expects, so the menu opens at the pointer.
                        cmStrp.Show(MousePosition.X, MousePosition.Y);
                    }
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Mails_MouseClick", exception);
            }
        }

        /// <summary>
        /// Removes the selected file node from all trees
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_ToolStrpMnuItm_Click(object sender, EventArgs e)
        {
            try
            {
                // The key is the file path, because file roots use the path as their Name.
                String key = string.Empty;
                switch (exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mail":
                        key = sysTreeView_Mails.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_Calendar":
                        key = sysTreeView_Calendar.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_Contacts":
                        key = sysTreeView_Contacts.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_Tasks":
                        key = sysTreeView_Tasks.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_Notes":
                        key = sysTreeView_Notes.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_Journal":
                        key = sysTreeView_Journal.SelectedNode.Name;
                        break;
                    case "exNavigationPanel_FolderList":
                        key = sysTreeView_FolderList.SelectedNode.Name;
                        break;
                }
                // Nodes[key] looks only at the top level, which is where file roots sit. The root
                // is removed from all seven trees and then from the presenter's records.
                sysTreeView_Mails.Nodes[key].Remove();
                sysTreeView_Calendar.Nodes[key].Remove();
                sysTreeView_Contacts.Nodes[key].Remove();
                sysTreeView_Tasks.Nodes[key].Remove();
                sysTreeView_Journal.Nodes[key].Remove();
                sysTreeView_Notes.Nodes[key].Remove();
                sysTreeView_FolderList.Nodes[key].Remove();
                OutlookStyleUIPresenterObj.RemoveFileInfoFrmDtStruct(key);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "f_ToolStrpMnuItm_Click", exception);
            }
        }

        private void sysTreeView_Calendar_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Uses the shared right-click logic, which picks the tree by the selected panel
                // rather than by sender.
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Calendar_MouseClick", exception);
            }
        }

        private void sysTreeView_Contacts_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Contacts_MouseClick", exception);
            }
        }

        private void sysTreeView_Tasks_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Tasks_MouseClick", exception);
            }
        }

        private void sysTreeView_Notes_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Notes_MouseClick", exception);
            }
        }

        private void sysTreeView_Journal_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_Journal_MouseClick", exception);
            }
        }

        private void sysTreeView_FolderList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysTreeView_Mails_MouseClick(sender, e);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysTreeView_FolderList_MouseClick", exception);
            }
        }

        internal void Export(object p_Item)
        {
            try
            {
                // The menu, the toolbar and other code in this assembly all reach the presenter's
                // export through here.
                OutlookStyleUIPresenterObj.exportToolStripMenuItem_Click(p_Item);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "Export", exception);
            }
        }

        private void OutlookStyleUIView_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts a scan of the chosen folder. The folder tree stays disabled until the worker
        /// completes, because the worker cannot run twice at once and RunWorkerAsync would throw on
        /// a second start.
        /// </summary>
        private void folderView1_AfterSelect(object sender, LogicNP.FolderViewControl.FolderViewEventArgs e)
        {
            try
            {
                flag = false;
                folderView1.Enabled = false;
                var casted = new Control();
                // The previous message is cleared from the preview before the new scan, so no
                // message from the earlier folder stays in view while the grid refills.
                sysMailPreObj.SetObjectToView(null);
                // SelectedNode.Path is the disk path of the chosen folder; it is stored for DoWork
                // before the worker starts.
                var folderPath = folderView1.SelectedNode.Path;
                m_strFolderPath = folderPath;

                // The same DataTable instance is cleared and reused, so the grid and the worker
                // keep sharing one table.
                m_datatable.Clear();
                // The page control and its handlers are created once; later selections only rebind
                // the table, so the handlers are not attached twice.
                if (m_objPageCtrl == null)
                {
                    m_objPageCtrl = new View.PageControl(m_datatable);
                    m_objPageCtrl.sysDataGridViewMails.CellClick += new DataGridViewCellEventHandler(DataGrid_CellClick);
                    m_objPageCtrl.showFirstRowData += new View.PageControl.ShowFirstRow(m_objPageCtrl_showFirstRowData);
                    // The header picture is placed once, over column 0, when the page control is
                    // created.
                    AddImageToDataGridViewColumnHeader(0, global::RalneLio.Tools.OutlookComponent.Properties.Resources.Attachment, ref m_objPageCtrl.sysDataGridViewMails);
                    // Column 0 cannot be resized, so the header picture stays within its cell.
                    m_objPageCtrl.sysDataGridViewMails.Columns[0].Resizable = DataGridViewTriState.False;
                    m_objPageCtrl.sysDataGridViewMails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    m_objPageCtrl.Dock = DockStyle.Fill;
                }
                // Rebinding the cleared table and refreshing the grid shows an empty list at once,
                // before the worker adds any rows.
                m_objPageCtrl.AssignDataTable(m_datatable);
                m_objPageCtrl.sysDataGridViewMails.UpdateSysGridView();
                if (ScanFileBakGrndWorkr == null)
                {
                    ScanFileBakGrndWorkr = new BackgroundWorker();
                    ScanFileBakGrndWorkr.WorkerReportsProgress = true;
                    ScanFileBakGrndWorkr.WorkerSupportsCancellation = true;
                    ScanFileBakGrndWorkr.DoWork += new DoWorkEventHandler(ScanFileBakGrndWorkr_DoWork);
                    ScanFileBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanFileBakGrndWorkr_RunWorkerCompleted);
                    ScanFileBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ScanFileBakGrndWorkr_ProgressChanged);
                }
                ScanFileBakGrndWorkr.RunWorkerAsync();

                // The page control and the preview are added on every selection. Controls.Add on a
                // control that is already a child keeps a single entry.
                nonFlickerSplitContainer.Panel1.Controls.Add(m_objPageCtrl);
                casted = GetCastedView(sysMailPreObj);
                casted.Dock = DockStyle.Fill;
                nonFlickerSplitContainer.Panel2.Controls.Add(casted);
                if (casted is SysMailPreviewTabControl)
                {
                    ((SysMailPreviewTabControl)casted).ShowNormalMailandAttachTabsWithoutComments();
                }

            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "folderView1_AfterSelect", exception);
            }
        }

        /// <summary>
        /// Previews the selected row, or clears the preview when no row is selected. The row's
        /// "Tag" cell holds the message file path.
        /// </summary>
        private void m_objPageCtrl_showFirstRowData()
        {
            if (m_objPageCtrl.sysDataGridViewMails.SelectedRows.Count > 0)
            {
                // The message file is read again from disk through a new reader each time; nothing
                // is cached between selections.
                var _FileNm = (string)m_objPageCtrl.sysDataGridViewMails.SelectedRows[0].Cells["Tag"].Value;
                if (_FileNm != null)
                {
                    var objReader = new RalneLio.Tools.OutlookComponent.Classes.MSGReader();
                    var _sysMsgObj = objReader.getSysMailObj(_FileNm);
                    OutlookStyleUIPresenterObj_OnDisplayFirstRow(_sysMsgObj);
                }
            }
            else
            {
                sysMailPreObj.SetObjectToView(null);
            }
        }

        /// <summary>
        /// Runs on the UI thread and only refreshes the grid from the shared table; the percentage
        /// passed in is not used.
        /// </summary>
        private void ScanFileBakGrndWorkr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            m_objPageCtrl.UpdateMailsViewUserCtrl();
        }

        /// <summary>
        /// When the scan ends, the selected row is previewed and the folder tree is enabled again,
        /// also when the preview throws.
        /// </summary>
        private void ScanFileBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Only a selected row is previewed. When nothing is selected, the preview stays
                // cleared, as it was set when the folder was chosen.
                if (m_objPageCtrl.sysDataGridViewMails.SelectedRows.Count > 0)
                {
                    var _FileNm = (string)m_objPageCtrl.sysDataGridViewMails.SelectedRows[0].Cells["Tag"].Value;
                    if (_FileNm != null)
                    {
                        var objReader = new RalneLio.Tools.OutlookComponent.Classes.MSGReader();
                        var _sysMsgObj = objReader.getSysMailObj(_FileNm);
                        OutlookStyleUIPresenterObj_OnDisplayFirstRow(_sysMsgObj);
                    }
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ScanFileBakGrndWorkr_RunWorkerCompleted", exception);
            }
            folderView1.Enabled = true;
        }

        /// <summary>
        /// Overlays a 16×16 picture on a header cell, inset 2 pixels from its top-left corner. The
        /// position is taken once, so the picture does not follow the column when it is resized or
        /// scrolled.
        /// </summary>
        internal static void AddImageToDataGridViewColumnHeader(int ColumnIndex, Image objImage, ref SysDataGridView p_objGridView)
        {
            try
            {
                // Row index -1 asks for the header cell, and true clips the rectangle to its
                // visible part. A header at (0, 0) puts the picture at (2, 2).
                Rectangle rtColumnHeader = p_objGridView.GetCellDisplayRectangle(ColumnIndex, -1, true);
                PictureBox objPicture = new PictureBox();
                objPicture.Width = 16;
                objPicture.Height = 16;
                objPicture.Image = objImage;
                objPicture.BorderStyle = BorderStyle.None;
                objPicture.BackColor = Color.Transparent;
                objPicture.Location = new System.Drawing.Point(rtColumnHeader.Location.X + 2, rtColumnHeader.Location.Y + 2);
                // The picture is a child of the grid, so it is drawn over the header and moves
                // only when its Location is changed.
                p_objGridView.Controls.Add(objPicture);
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "AddImageToDataGridViewColumnHeader", _Ex);
            }
        }


        private void DataGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // NullValue is what the column shows for an empty cell, so setting it to null
                // makes empty cells in column 0 show nothing.
                if (f_objPageCntrl.DataGrid.Columns[0] != null)
                    f_objPageCntrl.DataGrid.Columns[0].DefaultCellStyle.NullValue = null;
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "DataGrid_RowsAdded", _Ex);
            }
        }

        private void DataGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// A click on the header row has index -1 and is skipped; any other cell previews the
        /// message whose path is in that row's "Tag" cell.
        /// </summary>
        private void DataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                    return;
                // The "Tag" column holds the message file path. A null path is skipped and leaves
                // the current preview as it is.
                var _FileNm = (string)m_objPageCtrl.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                if (_FileNm != null)
                {
                    var objReader = new RalneLio.Tools.OutlookComponent.Classes.MSGReader();
                    var _sysMsgObj = objReader.getSysMailObj(_FileNm);
                    OutlookStyleUIPresenterObj_OnDisplayFirstRow(_sysMsgObj);
                }
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "DataGrid_CellClick", _Ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The presenter fills m_datatable page by page, starting at
        /// page 0, and reports progress through OnDisplayCount.
        /// </summary>
        private void ScanFileBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The page counter starts at 0 for every scan. IterateFolder takes the fields by
                // reference, so it can change f_objPageCntrl or m_datatable, and the UI thread
                // then sees whatever it leaves there.
                var pageNo = 0;
                OutlookStyleUIPresenterObj.IterateFolder(m_strFolderPath, ref f_objPageCntrl, ref m_datatable, ref pageNo);
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "ScanFileBakGrndWorkr_DoWork", exception);
            }
        }

        private void DataGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                // Every column is made not sortable, so a header click does not reorder the rows.
                foreach (DataGridViewColumn col in f_objPageCntrl.DataGrid.Columns)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "DataGrid_DataBindingComplete", _Ex);
            }
        }

        private void DataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
            }
            catch (Exception _Ex)
            {
                LogObj.LogError(CLASS_NAME, "DataGrid_ColumnHeaderMouseClick", _Ex);
            }
        }

        /// <summary>
        /// Answers the preview's attachment request by matching the id string against the
        /// attachments of the message now shown. It returns null when nothing matches or MailObj is
        /// not set.
        /// </summary>
        private object sysMailPreObj_OnRequestItem(object p_itemID)
        {
            Attachment _AttchmntObj = null;
            try
            {
                // The cast needs an AttachmentID; any other object ends in the catch and gives
                // null.
                var _ID = (AttachmentID)p_itemID;
                foreach (Attachment _Attchmnt in MailObj.Attachments)
                {
                    // The ids are compared with string.Equals, which is ordinal and
                    // case-sensitive, and the first attachment with the same id string is
                    // returned.
                    if (_Attchmnt.Attachment_ID.m_strAttachmentID.Equals(_ID.m_strAttachmentID))
                    {
                        _AttchmntObj = _Attchmnt;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysMailPreObj_OnRequestItem", exception);
            }
            return _AttchmntObj;
        }

        private void sysMailPreObj_OnHideProcessing(string p_itemType)
        {
            try
            {
                // Pairs with OnShowProcessing: the preview accepts input again once it reports
                // that loading has ended.
                sysMailPreObj.Enabled = true;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysMailPreObj_OnHideProcessing", exception);
            }
        }

        /// <summary>
        /// The preview is disabled while it loads an item and is enabled again by OnHideProcessing.
        /// </summary>
        private void sysMailPreObj_OnShowProcessing(string p_itemType)
        {
            try
            {
                sysMailPreObj.Enabled = false;
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "sysMailPreObj_OnShowProcessing", exception);
            }
        }

        private void MailsViewObj_eGetMailObject(object p_MailObj)
        {
            try
            {
                // The object is turned into a string before it reaches EmailProAccess. A null
                // result leaves MailObj and the preview unchanged.
                var emailPro = new EmailProAccess();
                var m_sysMail = emailPro.getMailProperties(Convert.ToString(p_MailObj));
                if (m_sysMail != null)
                {
                    MailObj = m_sysMail;
                    sysMailPreObj.SetObjectToView(MailObj);
                }
            }
            catch (Exception exception)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_eGetMailObject", exception);
            }
        }

        private void OutlookStyleUIView_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void sysTableLayoutPanel_Views_Paint(object sender, PaintEventArgs e)
        {

        }

        private void sysLblFile_Click(object sender, EventArgs e)
        {

        }

        private void sysLblFileCount_Click(object sender, EventArgs e)
        {

        }

        private void sysPanel_Taskbar_Paint(object sender, PaintEventArgs e)
        {

        }

        private void sysLblProcess_Click(object sender, EventArgs e)
        {

        }

        private void loadingCircle1_Click(object sender, EventArgs e)
        {

        }

        private void nonFlickerSplitContainer_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens the address stored in the button's Tag in Internet Explorer.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("IEXPLORE.EXE", toolStripButtonUpgradeToPro.Tag.ToString());
        }

    }
}
