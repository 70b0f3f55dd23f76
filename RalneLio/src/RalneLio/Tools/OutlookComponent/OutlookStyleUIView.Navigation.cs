/*
 * Builds the main form's navigation bar in code. CreateNavigationTree makes each of the seven
 * folder trees, with check boxes and fill docking. The Mail, Calendar and Contacts trees get
 * select, check and mouse handlers and their own panels here. The other four trees are created
 * here and handed to the Add...PanelToNavigationBar methods when their switches are set.
 * RegisterControlEvents then walks the bar's controls recursively and attaches Before... handlers
 * by tree name. For that reason, the trees must be named and placed under the bar before the walk
 * runs. CheckChildNodes pushes one check state down a whole subtree.
 */
using System;
using System.Windows.Forms;
using CG.Controls.NavigationBar;
using GalneVan.Tools.SysTreeView;
using RalneLio.Tools.OutlookComponent.Properties;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The navigation bar of the main form: its panels, their folder trees and the tree events.
    /// </summary>
    public partial class OutlookStyleUIView
    {
        #region Navigation panel switches

        /// <summary>
        /// Each switch adds its panel to the navigation bar and lets the presenter set its text.
        /// </summary>
        public bool ShowExNavigationMailPanel { get; set; }
        /// <summary>
        /// Auto-properties start false, so a panel is added only if its switch is set before
        /// InitializeCGNavigationBarControl runs.
        /// </summary>
        public bool ShowExNavigationCalendarPanel { get; set; }
        public bool ShowExNavigationContactsPanel { get; set; }
        public bool ShowExNavigationTasksPanel { get; set; }
        public bool ShowExNavigationNotesPanel { get; set; }
        public bool ShowExNavigationJournalPanel { get; set; }
        public bool ShowExNavigationFolderListPanel { get; set; }

        #endregion

        #region Navigation bar

        /// <summary>
        /// Builds the navigation bar with the Mail, Calendar and Contacts panels and their trees,
        /// then the Tasks, Notes, Journal and Folder List panels, and the presenter that shows the
        /// views of a clicked panel. The bar is not placed on the form: the designer shows the
        /// folder tree in its place.
        /// </summary>
        private void InitializeCGNavigationBarControl()
        {
            try
            {
                exNavigationBar = new ExNavigationBar();
                exNavigationBar.Name = "exNavigationBar";
                exNavigationBar.Dock = DockStyle.Fill;
                exNavigationBar.Click += new EventHandler(exNavigationBar_Click);

                // The name given here is the key RegisterControlEvents switches on; a tree with a
                // different name gets no Before... handlers.
                sysTreeView_Mails = CreateNavigationTree("sysTreeView_Mails");
                sysTreeView_Mails.AfterSelect += new TreeViewEventHandler(sysTreeView_Mails_AfterSelect);
                sysTreeView_Mails.AfterCheck += new TreeViewEventHandler(sysTreeView_Mails_AfterCheck);
                sysTreeView_Mails.MouseClick += new MouseEventHandler(sysTreeView_Mails_MouseClick);
                // The 24-pixel image is used for the panel and the 16-pixel image for its footer;
                // the tree becomes the panel's child control.
                exNavigationPanel_Mail = CreateNavigationPanel("exNavigationPanel_Mail", Resources.mail24, Resources.mail16, sysTreeView_Mails);

                sysTreeView_Calendar = CreateNavigationTree("sysTreeView_Calendar");
                sysTreeView_Calendar.AfterSelect += new TreeViewEventHandler(sysTreeView_Calendar_AfterSelect);
                sysTreeView_Calendar.AfterCheck += new TreeViewEventHandler(sysTreeView_Calendar_AfterCheck);
                sysTreeView_Calendar.MouseClick += new MouseEventHandler(sysTreeView_Calendar_MouseClick);
                exNavigationPanel_Calendar = CreateNavigationPanel("exNavigationPanel_Calendar", Resources.calendar24, Resources.calendar16, sysTreeView_Calendar);

                sysTreeView_Contacts = CreateNavigationTree("sysTreeView_Contacts");
                sysTreeView_Contacts.AfterSelect += new TreeViewEventHandler(sysTreeView_Contacts_AfterSelect);
                sysTreeView_Contacts.AfterCheck += new TreeViewEventHandler(sysTreeView_Contacts_AfterCheck);
                sysTreeView_Contacts.MouseClick += new MouseEventHandler(sysTreeView_Contacts_MouseClick);
                exNavigationPanel_Contacts = CreateNavigationPanel("exNavigationPanel_Contacts", Resources.contact24, Resources.contact16, sysTreeView_Contacts);

                // Panels are built whether or not they are shown; only trees reachable under
                // exNavigationBar.Controls get handlers from RegisterControlEvents.
                if (ShowExNavigationMailPanel)
                    exNavigationBar.AddPanel(exNavigationPanel_Mail);
                if (ShowExNavigationCalendarPanel)
                    exNavigationBar.AddPanel(exNavigationPanel_Calendar);
                if (ShowExNavigationContactsPanel)
                    exNavigationBar.AddPanel(exNavigationPanel_Contacts);

                // The Add... methods reuse these trees, so they carry their names.
                sysTreeView_Tasks = CreateNavigationTree("sysTreeView_Tasks");
                sysTreeView_Notes = CreateNavigationTree("sysTreeView_Notes");
                sysTreeView_Journal = CreateNavigationTree("sysTreeView_Journal");
                sysTreeView_FolderList = CreateNavigationTree("sysTreeView_FolderList");
                if (ShowExNavigationTasksPanel)
                    AddTasksPanelToNavigationBar();
                if (ShowExNavigationNotesPanel)
                    AddNotesPanelToNavigationBar();
                if (ShowExNavigationJournalPanel)
                    AddJournalPanelToNavigationBar();
                if (ShowExNavigationFolderListPanel)
                    AddFolderListPanelToNavigationBar();

                // The bar is not among the form's controls, so its trees are registered here.
                RegisterControlEvents(exNavigationBar.Controls);
                // The whole body shares one try block, so an exception in any earlier step skips
                // this line. The presenter then stays unset, and the error is only logged.
                NavigatorViewPresenterObj = new NavigatorPresenter();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "InitializeCGNavigationBarControl", ex);
            }
        }

        /// <summary>
        /// Every tree gets CheckBoxes on; node check states are what the AfterCheck and BeforeCheck
        /// handlers act on.
        /// </summary>
        private static SysTreeView CreateNavigationTree(string p_Name)
        {
            SysTreeView l_Tree = new SysTreeView();
            l_Tree.Name = p_Name;
            l_Tree.CheckBoxes = true;
            l_Tree.Dock = DockStyle.Fill;
            return l_Tree;
        }

        /// <summary>
        /// The tree is nested inside the panel, which is why RegisterControlEvents must recurse
        /// through child controls to find it.
        /// </summary>
        private static ExNavigationPanel CreateNavigationPanel(string p_Name, System.Drawing.Image p_PanelImage, System.Drawing.Image p_FooterImage, SysTreeView p_Tree)
        {
            ExNavigationPanel l_Panel = new ExNavigationPanel();
            l_Panel.Name = p_Name;
            l_Panel.PanelImage = p_PanelImage;
            l_Panel.FooterImage = p_FooterImage;
            l_Panel.Controls.Add(p_Tree);
            return l_Panel;
        }

        /// <summary>
        /// Registers, on every folder tree found in p_Controls and below, the BeforeCheck and
        /// BeforeSelect handlers that keep file and mailbox nodes from being checked or selected.
        /// </summary>
        private void RegisterControlEvents(Control.ControlCollection p_Controls)
        {
            try
            {
                // Any control whose name matches no case is searched recursively; a matched tree
                // is not searched further.
                foreach (Control l_Control in p_Controls)
                {
                    switch (l_Control.Name)
                    {
                        // The Mails tree gets only a BeforeCheck handler here; each of the other
                        // six trees gets both BeforeCheck and BeforeSelect.
                        case "sysTreeView_Mails":
                            // Handlers are attached to the field, not to l_Control, and each call
                            // adds them again. Walking the same bar twice would make every handler
                            // fire twice.
                            sysTreeView_Mails.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Mails_BeforeCheck);
                            break;
                        case "sysTreeView_Calendar":
                            sysTreeView_Calendar.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Calendar_BeforeCheck);
                            sysTreeView_Calendar.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_Calendar_BeforeSelect);
                            break;
                        case "sysTreeView_Contacts":
                            sysTreeView_Contacts.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Contacts_BeforeCheck);
                            sysTreeView_Contacts.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_Contacts_BeforeSelect);
                            break;
                        case "sysTreeView_Tasks":
                            sysTreeView_Tasks.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Tasks_BeforeCheck);
                            sysTreeView_Tasks.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_Tasks_BeforeSelect);
                            break;
                        case "sysTreeView_Notes":
                            sysTreeView_Notes.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Notes_BeforeCheck);
                            sysTreeView_Notes.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_Notes_BeforeSelect);
                            break;
                        case "sysTreeView_Journal":
                            sysTreeView_Journal.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_Journal_BeforeCheck);
                            sysTreeView_Journal.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_Journal_BeforeSelect);
                            break;
                        case "sysTreeView_FolderList":
                            sysTreeView_FolderList.BeforeCheck += new TreeViewCancelEventHandler(sysTreeView_FolderList_BeforeCheck);
                            sysTreeView_FolderList.BeforeSelect += new TreeViewCancelEventHandler(sysTreeView_FolderList_BeforeSelect);
                            break;
                        default:
                            // For example, a panel on the bar is not named after a tree, so the
                            // walk descends into it and finds its tree.
                            RegisterControlEvents(l_Control.Controls);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the whole walk, so trees not yet reached keep no Before...
                // handlers.
                LogObj.LogError(CLASS_NAME, "RegisterControlEvents", ex);
            }
        }

        #endregion

        #region Tree nodes

        /// <summary>
        /// Gives every node below p_TreeNode, at any depth, the check state p_Checked.
        /// </summary>
        private void CheckChildNodes(TreeNode p_TreeNode, bool p_Checked)
        {
            // Recursion goes as deep as the subtree. For example, a folder with two children, each
            // having one child, sets four nodes.
            foreach (TreeNode l_Node in p_TreeNode.Nodes)
            {
                // Setting Checked raises BeforeCheck and AfterCheck for each node. The recursion
                // still visits the node's children even if a handler cancelled its own change.
                l_Node.Checked = p_Checked;
                CheckChildNodes(l_Node, p_Checked);
            }
        }

        /// <summary>
        /// The owner-drawn trees paint their node text the standard way.
        /// </summary>
        private void sysTreeView_Tasks_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // DrawDefault asks the system to paint the node as usual; it only has an effect when
            // the tree's DrawMode is owner-drawn.
            e.DrawDefault = true;
        }

        private void sysTreeView_Notes_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void sysTreeView_FolderList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        #endregion
    }
}
