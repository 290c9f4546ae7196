/*
 * Lists the engine's monitor sets as top-level tree nodes and loads each set's points only when
 * its node is expanded. Every set node gets a blank placeholder child so the expand glyph appears;
 * expanding then replaces the children with fresh "point = value" lines read from the engine, so
 * the values are current as of the latest expansion. Assigning NetEngine reloads the list, and the
 * context menu's Refresh item does the same.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Visual
{
    /// <summary>
    /// The "Monitoring" tool window: the engine's monitor sets and the current values of their
    /// points.
    /// </summary>
    public class ZMCMonitorSetView : UserControl
    {
        private TreeView treeMonitorSets;
        private ContextMenu contextMenuMonitor;
        private MenuItem mnuRefresh;
        private INetworkEngine netEngine;

        public ZMCMonitorSetView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.treeMonitorSets = new TreeView();
            this.contextMenuMonitor = new ContextMenu();
            this.mnuRefresh = new MenuItem();
            this.SuspendLayout();
            // 
            // treeMonitorSets
            // 
            this.treeMonitorSets.Dock = DockStyle.Fill;
            this.treeMonitorSets.HideSelection = false;
            this.treeMonitorSets.Name = "treeMonitorSets";
            this.treeMonitorSets.ContextMenu = this.contextMenuMonitor;
            this.treeMonitorSets.BeforeExpand += new TreeViewCancelEventHandler(this.treeMonitorSets_BeforeExpand);
            // 
            // contextMenuMonitor
            // 
            this.contextMenuMonitor.MenuItems.Add(this.mnuRefresh);
            this.contextMenuMonitor.Popup += new EventHandler(this.contextMenuMonitor_Popup);
            this.mnuRefresh.Index = 0;
            this.mnuRefresh.Text = "Refresh";
            this.mnuRefresh.Click += new EventHandler(this.mnuRefresh_Click);
            // 
            // ZMCMonitorSetView
            // 
            this.Controls.Add(this.treeMonitorSets);
            this.Name = "ZMCMonitorSetView";
            this.Size = new Size(200, 300);
            this.ResumeLayout(false);
        }

        public INetworkEngine NetEngine
        {
            get { return netEngine; }
            set
            {
                netEngine = value;
                RefreshMonitorSets();
            }
        }

        public bool AllowMultipleSelect { get; set; }

        /// <summary>The name of the network shown; informational.</summary>
        public string CurrentNetwork { get; set; }

        public bool HideContextMenu
        {
            get { return treeMonitorSets.ContextMenu == null; }
            // Hiding detaches the menu and showing reattaches the same instance; the getter reads
            // that property, so it reports true only while no menu is attached.
            set { treeMonitorSets.ContextMenu = value ? null : contextMenuMonitor; }
        }

        public void RefreshMonitorSets()
        {
            treeMonitorSets.BeginUpdate();
            try
            {
                treeMonitorSets.Nodes.Clear();
                // Nodes are cleared first, so a null engine leaves an empty tree; the finally
                // block still ends the update.
                if (netEngine == null) return;
                foreach (string set in netEngine.GetMonitorSetNames())
                {
                    TreeNode node = new TreeNode(set);
                    // BeforeExpand reads the set name from Tag and ignores nodes without a string
                    // Tag.
                    node.Tag = set;
                    node.Nodes.Add(new TreeNode());
                    treeMonitorSets.Nodes.Add(node);
                }
            }
            finally
            {
                treeMonitorSets.EndUpdate();
            }
        }

        private void treeMonitorSets_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            string set = e.Node.Tag as string;
            if (set == null || netEngine == null) return;
            e.Node.Nodes.Clear();
            foreach (string point in netEngine.GetNvMonitorPointNames(set))
            {
                string value;
                try
                {
                    value = netEngine.GetMonitorPointNvProperties(set, point)["Formatted Value"].Value;
                }
                catch (Exception ex)
                {
                    // An exception while reading one point is shown as that point's value, so the
                    // remaining points still load.
                    value = ex.Message;
                }
                e.Node.Nodes.Add(new TreeNode(point + " = " + value));
            }
        }

        private void contextMenuMonitor_Popup(object sender, EventArgs e)
        {
            mnuRefresh.Enabled = netEngine != null;
        }

        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            RefreshMonitorSets();
        }
    }
}
