/*
 * Shows the project's node tree from the data server and opens floors from it. InitialiseView
 * stores the servers and calls LoadTree, which walks the nodes depth first, tags each floor node
 * with a DisplayFloorArgs and collects those in AllNodes. Opening a floor raises FloorOpen and
 * then OnShowView. The tree then shows open floors in bold by raising FloorOpen for each floor,
 * with the handler answering through IsFloorOpen. Refresh reloads the tree, marks the floors again
 * and raises ItemUpdated.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// Carries the projecttree_id of the floor that FloorOpen asks about.
    /// </summary>
    public class BuildingViewEventArgs : EventArgs
    {
        public BuildingViewEventArgs(int projectId)
        {
            ProjectId = projectId;
        }

        public int ProjectId { get; private set; }
    }

    /// <summary>
    /// The building tree of the project: sites, buildings and floors read from the data server.
    /// Double-clicking a floor asks for it to be opened.
    /// </summary>
    public class BuildingView : UserControl
    {
        public delegate void ShowViewHandler(object sender, DisplayFloorArgs e);
        public delegate void BuildingViewEventHandler(object sender, BuildingViewEventArgs e);

        public event ShowViewHandler OnShowView;
        /// <summary>
        /// Raised when a floor is opened and also once per floor while marking; a handler answers
        /// by setting IsFloorOpen.
        /// </summary>
        public event BuildingViewEventHandler FloorOpen;
        public event EventHandler ItemUpdated;

        private TreeView treeBuilding;
        private ContextMenu contextMenuTree;
        private MenuItem mnuOpenFloor;
        private MenuItem mnuRefresh;

        private IProjectServer projectServer;
        private IDataServer dataServer;
        private string clientDefaultDrive;
        /// <summary>
        /// The same list object is kept and cleared on reload, so a reference taken from AllNodes
        /// stays current.
        /// </summary>
        private ArrayList allNodes = new ArrayList();

        public BuildingView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.treeBuilding = new TreeView();
            this.contextMenuTree = new ContextMenu();
            this.mnuOpenFloor = new MenuItem();
            this.mnuRefresh = new MenuItem();
            this.SuspendLayout();
            // 
            // treeBuilding
            // 
            this.treeBuilding.Dock = DockStyle.Fill;
            this.treeBuilding.HideSelection = false;
            this.treeBuilding.Name = "treeBuilding";
            this.treeBuilding.ContextMenu = this.contextMenuTree;
            this.treeBuilding.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeBuilding_NodeMouseDoubleClick);
            this.treeBuilding.MouseDown += new MouseEventHandler(this.treeBuilding_MouseDown);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.MenuItems.AddRange(new MenuItem[] { this.mnuOpenFloor, this.mnuRefresh });
            this.contextMenuTree.Popup += new EventHandler(this.contextMenuTree_Popup);
            // 
            // mnuOpenFloor
            // 
            this.mnuOpenFloor.Index = 0;
            this.mnuOpenFloor.Text = "Open floor";
            this.mnuOpenFloor.Click += new EventHandler(this.mnuOpenFloor_Click);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Index = 1;
            this.mnuRefresh.Text = "Refresh";
            this.mnuRefresh.Click += new EventHandler(this.mnuRefresh_Click);
            // 
            // BuildingView
            // 
            this.Controls.Add(this.treeBuilding);
            this.Name = "BuildingView";
            this.Size = new Size(200, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every floor of the project as a DisplayFloorArgs, in tree order.
        /// </summary>
        public ArrayList AllNodes
        {
            get { return allNodes; }
        }

        public INetworkEngine NetEngine { get; set; }

        public AccessRights Access { get; set; }

        /// <summary>
        /// Answer of the FloorOpen event's handler: whether the asked floor is open.
        /// </summary>
        public bool IsFloorOpen { get; set; }

        public TreeView Tree
        {
            get { return treeBuilding; }
        }

        /// <summary>
        /// Must run before LoadTree or Refresh, since both need the data server; the Refresh menu
        /// item stays disabled until then.
        /// </summary>
        public void InitialiseView(IProjectServer projectServer, string clientDefaultDrive)
        {
            this.projectServer = projectServer;
            this.dataServer = projectServer.GetDataServer();
            this.clientDefaultDrive = clientDefaultDrive;
            LoadTree();
        }

        /// <summary>
        /// Reads the project tree again from the data server.
        /// </summary>
        public void LoadTree()
        {
            // BeginUpdate holds drawing until EndUpdate in the finally block, which also runs on
            // the early return for an empty root.
            treeBuilding.BeginUpdate();
            try
            {
                // Clearing also drops every node font, so open floors are no longer bold until
                // markOpenFloors runs.
                treeBuilding.Nodes.Clear();
                allNodes.Clear();
                DataTable root = dataServer.GetProjectRoot();
                if (root.Rows.Count == 0) return;
                // The folder is joined by plain concatenation, so clientDefaultDrive must end with
                // a path separator.
                string location = clientDefaultDrive + "Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";
                TreeNode rootNode = new TreeNode(root.Rows[0]["name"].ToString());
                // The root node is tagged with its DataRow, never with a DisplayFloorArgs, so it
                // cannot be opened.
                rootNode.Tag = root.Rows[0];
                treeBuilding.Nodes.Add(rootNode);
                addChildren(rootNode, root, location);
                rootNode.Expand();
            }
            finally
            {
                treeBuilding.EndUpdate();
            }
        }

        private void addChildren(TreeNode parent, DataTable parentTable, string location)
        {
            // The data server takes a table of parent rows. Each row is therefore copied into a
            // one-row clone of its table to ask for its own children, recursing depth first. As a
            // result, floors land in allNodes in tree preorder.
            DataTable children = dataServer.GetProjectNodeChildren(parentTable);
            foreach (DataRow row in children.Rows)
            {
                TreeNode node = new TreeNode(row["name"].ToString());
                DisplayFloorArgs floor = createFloorArgs(row, location);
                // Non-floor nodes keep their DataRow as the tag.
                node.Tag = (object)floor ?? row;
                if (floor != null) allNodes.Add(floor);
                parent.Nodes.Add(node);
                DataTable single = row.Table.Clone();
                single.ImportRow(row);
                addChildren(node, single, location);
            }
        }

        /// <summary>
        /// A node of type 2 shown as a drawing (viewtype 1) with a database and a drawing file is
        /// a floor; anything else gives null. The lamp database is the "filedb" name with the
        /// extension .xml, the group database the same name with "-GP.xml".
        /// </summary>
        private DisplayFloorArgs createFloorArgs(DataRow row, string location)
        {
            if (Convert.ToInt32(row["nodetype"]) != 2 || Convert.ToInt32(row["viewtype"]) != 1)
                return null;
            string fileDb = row["filedb"].ToString();
            if (fileDb == "" || row["fileDWG"].ToString() == "" || fileDb.LastIndexOf(".") < 0)
                return null;
            // Example: filedb plan.mdb gives LampDb plan.xml and GroupDb plan-GP.xml. Only the
            // last dot counts, so a.b.mdb gives a.b.xml.
            string lampDB = fileDb.Substring(0, fileDb.LastIndexOf(".")) + ".xml";
            DisplayFloorArgs args = new DisplayFloorArgs();
            args.ProjectNodeID = Convert.ToInt32(row["projecttree_id"]);
            args.FloorName = row["name"].ToString();
            args.Path = location;
            args.Dwg = row["fileDWG"].ToString();
            args.LampDb = lampDB;
            args.GroupDb = lampDB.Substring(0, lampDB.LastIndexOf(".")) + "-GP.xml";
            args.WebBackground = row["webgraphic"].ToString();
            args.WebXMLDatabase = row["webdb"].ToString();
            args.Monitorset = row["monitorSet"].ToString();
            // Null columns take defaults: polling off, an empty scale ratio and one repeat.
            args.PollMonitorset = !row.IsNull("pollmonitorset") && Convert.ToBoolean(row["pollmonitorset"]);
            args.ScaleRatio = row.IsNull("scale_ratio") ? "" : row["scale_ratio"].ToString();
            args.Repeats = row.IsNull("repeats") ? 1 : Convert.ToInt32(row["repeats"]);
            DataTable controllers = dataServer.GetProjectControllers(args.ProjectNodeID);
            foreach (DataRow cntrl in controllers.Rows)
            {
                // Controller columns are read by position 2 to 6, so the column order of the
                // returned table matters.
                args.Controllers.Add(new Controller(cntrl[2].ToString(), cntrl[3].ToString(), cntrl[4].ToString(),
                    cntrl[5].ToString(), Convert.ToBoolean(cntrl[6])));
            }
            args.CadLayers = row["cadlayers"].ToString();
            args.GraphicLayers = row["graphiclayers"].ToString();
            args.DataRow = row;
            return args;
        }

        private void openFloor(TreeNode node)
        {
            // A null node, or a node that is not a floor, does nothing.
            DisplayFloorArgs floor = node == null ? null : node.Tag as DisplayFloorArgs;
            if (floor == null) return;
            IsFloorOpen = false;
            FloorOpen?.Invoke(this, new BuildingViewEventArgs(floor.ProjectNodeID));
            // The wait cursor is restored in the finally block even if a view handler throws.
            // Afterwards all floors are marked again so the opened one turns bold.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                OnShowView?.Invoke(this, floor);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            markOpenFloors();
        }

        /// <summary>
        /// Shows the floors that are open in bold, asking the FloorOpen handler for each.
        /// </summary>
        private void markOpenFloors()
        {
            // Without a FloorOpen handler nothing can answer, so fonts are left as they are.
            if (FloorOpen == null || treeBuilding.Nodes.Count == 0) return;
            foreach (TreeNode node in allTreeNodes(treeBuilding.Nodes))
            {
                DisplayFloorArgs floor = node.Tag as DisplayFloorArgs;
                if (floor == null) continue;
                // IsFloorOpen is reset before each ask, so a handler that does not answer leaves
                // the floor in the normal font.
                IsFloorOpen = false;
                FloorOpen(this, new BuildingViewEventArgs(floor.ProjectNodeID));
                // A null NodeFont makes the node use the tree's font.
                node.NodeFont = IsFloorOpen ? new Font(treeBuilding.Font, FontStyle.Bold) : null;
            }
        }

        /// <summary>
        /// Flattens the nodes in preorder: each node, then all its descendants.
        /// </summary>
        private static ArrayList allTreeNodes(TreeNodeCollection nodes)
        {
            ArrayList list = new ArrayList();
            foreach (TreeNode node in nodes)
            {
                list.Add(node);
                list.AddRange(allTreeNodes(node.Nodes));
            }
            return list;
        }

        private void treeBuilding_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            openFloor(e.Node);
        }

        private void treeBuilding_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button selects the node under the pointer, so the context menu acts on the
            // node that was clicked.
            TreeNode node = treeBuilding.GetNodeAt(e.X, e.Y);
            if (node != null) treeBuilding.SelectedNode = node;
        }

        private void contextMenuTree_Popup(object sender, EventArgs e)
        {
            // Open floor is offered only on floor nodes, and Refresh only after InitialiseView.
            mnuOpenFloor.Enabled = treeBuilding.SelectedNode != null && treeBuilding.SelectedNode.Tag is DisplayFloorArgs;
            mnuRefresh.Enabled = dataServer != null;
        }

        private void mnuOpenFloor_Click(object sender, EventArgs e)
        {
            openFloor(treeBuilding.SelectedNode);
        }

        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            LoadTree();
            // Marking again is needed because LoadTree cleared the bold fonts.
            markOpenFloors();
            ItemUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
