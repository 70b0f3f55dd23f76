// Stand-in for LogicNP's FolderView control (LogicNP.FolderViewControl): a tree of the real file
// system's folders, built on a plain Windows Forms TreeView.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    public delegate void FolderViewEventHandler(object sender, FolderViewEventArgs e);

    /// <summary>
    /// Data of a FolderView event.
    /// </summary>
    public class FolderViewEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A folder node. Its Name is the folder's full path.
    /// </summary>
    public class FOVTreeNode : TreeNode
    {
        public FOVTreeNode(string p_Text, string p_Path)
            : base(p_Text)
        {
            Name = p_Path;
        }

        /// <summary>
        /// The folder's full path, with the system's separators.
        /// </summary>
        public string Path { get { return Name; } }
    }

    /// <summary>
    /// Shows the user's home folder and the file-system roots as top nodes. A folder's subfolders
    /// are read when it is first expanded; folders that cannot be read are left out.
    /// </summary>
    public class FolderView : UserControl
    {
        #region Properties
        private readonly TreeView m_objTreeView = new TreeView();

        /// <summary>
        /// Raised when the user selects a folder.
        /// </summary>
        public event FolderViewEventHandler AfterSelect;

        /// <summary>
        /// Whether the user may edit a node's label.
        /// </summary>
        public bool AllowNodeRenaming
        {
            get { return m_objTreeView.LabelEdit; }
            set { m_objTreeView.LabelEdit = value; }
        }

        /// <summary>
        /// Whether right-clicking a node offers a menu. This tree has no menu to offer.
        /// </summary>
        public bool ShowContextMenus { get; set; }

        public FOVTreeNode SelectedNode { get { return (FOVTreeNode)m_objTreeView.SelectedNode; } }
        #endregion

        #region Constructs
        public FolderView()
        {
            m_objTreeView.Dock = DockStyle.Fill;
            m_objTreeView.HideSelection = false;
            m_objTreeView.BeforeExpand += TreeView_BeforeExpand;
            m_objTreeView.AfterSelect += (sender, e) => AfterSelect?.Invoke(this, new FolderViewEventArgs());
            Controls.Add(m_objTreeView);

            string l_HomePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            AddFolderNode(m_objTreeView.Nodes, l_HomePath, l_HomePath);
            foreach (string l_RootPath in Directory.GetLogicalDrives().Select(Path.GetPathRoot).Distinct())
            {
                AddFolderNode(m_objTreeView.Nodes, l_RootPath, l_RootPath);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a node for a readable folder. A folder with subfolders gets an empty placeholder
        /// child, so it shows as expandable until it is first expanded.
        /// </summary>
        private static void AddFolderNode(TreeNodeCollection p_Nodes, string p_Text, string p_Path)
        {
            bool l_HasSubfolders;
            try
            {
                l_HasSubfolders = Directory.EnumerateDirectories(p_Path).Any();
            }
            catch (Exception)
            {
                return;
            }
            var l_objNode = new FOVTreeNode(p_Text, p_Path);
            if (l_HasSubfolders)
            {
                l_objNode.Nodes.Add(new TreeNode());
            }
            p_Nodes.Add(l_objNode);
        }

        /// <summary>
        /// Replaces the placeholder with the folder's subfolders, in name order.
        /// </summary>
        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0] is FOVTreeNode)
            {
                return;
            }
            e.Node.Nodes.Clear();
            foreach (string l_Path in Directory.GetDirectories(e.Node.Name).OrderBy(l_Path => l_Path, StringComparer.OrdinalIgnoreCase))
            {
                AddFolderNode(e.Node.Nodes, Path.GetFileName(l_Path), l_Path);
            }
        }
        #endregion
    }
}
