/*
 * A WinForms user control that shows a network engine's channels, devices, function blocks and
 * network variables as a tree, and turns changes in the engine's state into events. InitialiseView
 * takes the engine from the project server, builds the tree with RefreshNetworkTree, polls once,
 * and then starts a 5-second timer that calls pollEngine again on each tick. pollEngine compares
 * fresh readings with the stored networkName, lampStatuses, lampFailuresAccumulated, channels,
 * licenseValid and timingOverride fields, and raises an event for each difference. Every tree node
 * carries a NodeInfo tag, and expansion, selection, drag and the menu commands take their device
 * and function block from it, or from a "device.function" string in a menu item's Tag. Drawing,
 * lock and DALI features are reached through delegate and service properties that the host sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zalvanix.ZMC.Client.Visual;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// The network tree: channels, devices, function blocks and network variables of the
    /// project's network engine. The engine is polled on a timer and changes of network, lamp
    /// status, lamp and ballast failures, licence, channels and timing override are raised as
    /// events.
    /// </summary>
    public class ZMCNetworkView : UserControl
    {
        /// <summary>
        /// Signatures of the events below; module and lamp strings come straight from the engine's
        /// lamp status and failure readings.
        /// </summary>
        public delegate void NetworkEventHandler(object sender, string networkName);
        public delegate void LampStatusEventHandler(object sender, string module, string lampStatus);
        public delegate void LampFailureEventHandler(object sender, string module, string lamp, bool failed);
        public delegate void BallastFailureEventHandler(object sender, string module, string lamp, bool failed);
        public delegate void NELicenseHandler(object sender, string licenseMessage);
        public delegate void FindOnDrawingHandler(string module, string funcName);
        public delegate void TimingOverrideHandler(object sender, bool enabled, DateTime from, DateTime to);
        public delegate void ChannelChangedEventHandler(object sender, string DeviceName, string ChannelName);
        /// <summary>
        /// In mnuFind_Click, a true result from this check sends the find through
        /// ObjectOnDrawingsService and HighlightModules instead of OnFindOnDrawingEvent.
        /// </summary>
        public delegate bool CheckNoFloorplansOpenService();

        /// <summary>
        /// Raised by pollEngine, and also on the first poll, because networkName starts as null and
        /// a polled name is never null.
        /// </summary>
        public event NetworkEventHandler OnNetworkEvent;
        public event LampStatusEventHandler OnLampStatusEvent;
        public event LampFailureEventHandler OnLampFailureEvent;
        public event BallastFailureEventHandler OnBallastFailureEvent;
        public event NELicenseHandler OnNELicense;
        /// <summary>
        /// Raised by the find menu items with the device and the function block, or "" for a
        /// device-only target.
        /// </summary>
        public event FindOnDrawingHandler OnFindOnDrawingEvent;
        public event FindOnDrawingHandler OnFindGroupsOnDrawingEvent;
        /// <summary>
        /// Not raised for the first override value seen; that value is only stored as the baseline.
        /// </summary>
        public event TimingOverrideHandler OnPRJTimingOverride;
        public event ChannelChangedEventHandler OnChannelChangedEvent;

        /// <summary>
        /// Serves both as the interface node's label and as its NodeInfo.Device, so NavigateTo
        /// matches a device argument against this text.
        /// </summary>
        private const string NetworkInterfaceNode = "LNS Network Interface";
        /// <summary>
        /// Indexes into imgNetwork, in the order that InitializeComponent adds the five coloured
        /// icons.
        /// </summary>
        private const int ImgNetwork = 0, ImgChannel = 1, ImgDevice = 2, ImgFuncBlock = 3, ImgNv = 4;
        /// <summary>
        /// Failure kind codes found in the third item of a failure tuple; raiseFailure sends every
        /// kind except BallastFailure to the lamp failure event.
        /// </summary>
        private const int LampFailure = 1, BallastFailure = 2;

        private System.ComponentModel.IContainer components;
        private TreeView treeNetwork;
        private ImageList imgNetwork;
        private TextBox txtDescription;
        private Splitter splitterDescription;
        private Timer tmrPoll;
        private ContextMenu contextMenuModule;
        private ContextMenu contextMenuRouter;
        private ContextMenu contextMenuFBlock;
        private ContextMenu contextMenuDaliGP;
        private MenuItem mnuModuleFind;
        private MenuItem mnuModuleHighlight;
        private MenuItem mnuModuleProperties;
        private MenuItem mnuModuleRefresh;
        private MenuItem mnuRouterRefresh;
        private MenuItem mnuFBlockFind;
        private MenuItem mnuBrowseFB;
        private MenuItem mnuDaliGpFind;
        private MenuItem mnuDaliGpEdit;

        private IProjectServer projectServer;
        private IDataServer dataServer;
        private INetworkEngine netEngine;
        private string clientDefaultDrive;

        /// <summary>
        /// Null until the first poll; pollEngine replaces a null engine name with "", so the first
        /// comparison always differs.
        /// </summary>
        private string networkName;
        /// <summary>
        /// Module to status from the last poll; the whole dictionary is replaced on each poll,
        /// using the default case-sensitive comparer.
        /// </summary>
        private Dictionary<string, string> lampStatuses = new Dictionary<string, string>();
        /// <summary>
        /// Device to channel, with case-insensitive keys; RefreshNetworkTree refills it and
        /// pollEngine uses it to detect channel moves; drag also reads it.
        /// </summary>
        private Dictionary<string, string> channels = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        private List<(string, int, int)> lampFailuresAccumulated = new List<(string, int, int)>();
        /// <summary>
        /// Null until the first poll, so the first licence reading always raises OnNELicense.
        /// </summary>
        private bool? licenseValid;
        /// <summary>
        /// Null until the project server first reports an override; it then holds (enabled, from,
        /// to) for comparison.
        /// </summary>
        private (bool, DateTime, DateTime)? timingOverride;
        /// <summary>
        /// Short addresses handed out per module in this session; the shown code only adds entries.
        /// </summary>
        private Dictionary<string, HashSet<int>> assignedAddresses = new Dictionary<string, HashSet<int>>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Set during a timer-driven poll so that a tick arriving while one is still running
        /// returns at once.
        /// </summary>
        private bool polling;

        public ZMCNetworkView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the child controls and menus. The tree is added first and the bottom-docked
        /// splitter and text box after it, so WinForms docks the text box at the bottom, the
        /// splitter above it, and the tree fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeNetwork = new TreeView();
            this.imgNetwork = new ImageList(this.components);
            this.txtDescription = new TextBox();
            this.splitterDescription = new Splitter();
            this.tmrPoll = new Timer(this.components);
            this.contextMenuModule = new ContextMenu();
            this.contextMenuRouter = new ContextMenu();
            this.contextMenuFBlock = new ContextMenu();
            this.contextMenuDaliGP = new ContextMenu();
            this.mnuModuleFind = new MenuItem();
            this.mnuModuleHighlight = new MenuItem();
            this.mnuModuleProperties = new MenuItem();
            this.mnuModuleRefresh = new MenuItem();
            this.mnuRouterRefresh = new MenuItem();
            this.mnuFBlockFind = new MenuItem();
            this.mnuBrowseFB = new MenuItem();
            this.mnuDaliGpFind = new MenuItem();
            this.mnuDaliGpEdit = new MenuItem();
            this.SuspendLayout();
            // 
            // imgNetwork
            // 
            this.imgNetwork.ColorDepth = ColorDepth.Depth32Bit;
            this.imgNetwork.ImageSize = new Size(16, 16);
            this.imgNetwork.Images.AddRange(new Image[] {
                makeIcon(Color.SteelBlue), makeIcon(Color.DarkGreen), makeIcon(Color.DarkOrange), makeIcon(Color.Goldenrod), makeIcon(Color.Gray) });
            // 
            // treeNetwork
            // 
            this.treeNetwork.Dock = DockStyle.Fill;
            this.treeNetwork.HideSelection = false;
            this.treeNetwork.ImageList = this.imgNetwork;
            this.treeNetwork.Name = "treeNetwork";
            this.treeNetwork.BeforeExpand += new TreeViewCancelEventHandler(this.treeNetwork_BeforeExpand);
            this.treeNetwork.AfterSelect += new TreeViewEventHandler(this.treeNetwork_AfterSelect);
            this.treeNetwork.MouseUp += new MouseEventHandler(this.treeNetwork_MouseUp);
            this.treeNetwork.ItemDrag += new ItemDragEventHandler(this.treeNetwork_ItemDrag);
            this.treeNetwork.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeNetwork_NodeMouseDoubleClick);
            // 
            // splitterDescription
            // 
            this.splitterDescription.Dock = DockStyle.Bottom;
            this.splitterDescription.Visible = false;
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = DockStyle.Bottom;
            this.txtDescription.Height = 70;
            this.txtDescription.Multiline = true;
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Visible = false;
            // 
            // tmrPoll
            // 
            this.tmrPoll.Interval = 5000;
            this.tmrPoll.Tick += new EventHandler(this.tmrPoll_Tick);
            // 
            // menus
            // 
            this.mnuModuleFind.Text = "Find on drawing";
            this.mnuModuleFind.Click += new EventHandler(this.mnuFind_Click);
            this.mnuModuleHighlight.Text = "Highlight on drawing";
            this.mnuModuleHighlight.Click += new EventHandler(this.mnuModuleHighlight_Click);
            this.mnuModuleProperties.Text = "Properties...";
            this.mnuModuleProperties.Click += new EventHandler(this.mnuModuleProperties_Click);
            this.mnuModuleRefresh.Text = "Refresh";
            this.mnuModuleRefresh.Click += new EventHandler(this.mnuRefresh_Click);
            this.contextMenuModule.MenuItems.AddRange(new MenuItem[] { this.mnuModuleFind, this.mnuModuleHighlight, this.mnuModuleProperties, this.mnuModuleRefresh });
            this.mnuRouterRefresh.Text = "Refresh";
            this.mnuRouterRefresh.Click += new EventHandler(this.mnuRefresh_Click);
            this.contextMenuRouter.MenuItems.AddRange(new MenuItem[] { this.mnuRouterRefresh });
            this.mnuFBlockFind.Text = "Find on drawing";
            this.mnuFBlockFind.Click += new EventHandler(this.mnuFind_Click);
            this.mnuBrowseFB.Text = "Browse...";
            this.mnuBrowseFB.Click += new EventHandler(this.mnuBrowseFB_Click);
            this.contextMenuFBlock.MenuItems.AddRange(new MenuItem[] { this.mnuFBlockFind, this.mnuBrowseFB });
            this.mnuDaliGpFind.Text = "Find group on drawing";
            this.mnuDaliGpFind.Click += new EventHandler(this.mnuDaliGpFind_Click);
            this.mnuDaliGpEdit.Text = "Edit DALI group";
            this.mnuDaliGpEdit.Click += new EventHandler(this.mnuDaliGpEdit_Click);
            this.contextMenuDaliGP.MenuItems.AddRange(new MenuItem[] { this.mnuDaliGpFind, this.mnuDaliGpEdit });
            // 
            // ZMCNetworkView
            // 
            this.Controls.Add(this.treeNetwork);
            this.Controls.Add(this.splitterDescription);
            this.Controls.Add(this.txtDescription);
            this.Name = "ZMCNetworkView";
            this.Size = new Size(200, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns a 16x16 icon with a 10x10 square of the colour at offset 3, leaving a 3-pixel
        /// margin on every side (3 + 10 + 3 = 16).
        /// </summary>
        private static Bitmap makeIcon(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(color))
                g.FillRectangle(brush, 3, 3, 10, 10);
            return bmp;
        }

        #region Properties

        public IProjectServer ProjectServer
        {
            get { return projectServer; }
            set { projectServer = value; }
        }

        /// <summary>
        /// Null until InitialiseView runs, and stays null when the project server has no engine.
        /// </summary>
        public INetworkEngine NetEngine
        {
            get { return netEngine; }
        }

        public AccessRights Access { get; set; }

        /// <summary>True when no network engine could be had, so the client cannot go on.</summary>
        public bool ExitForm { get; private set; }

        public TreeView Tree
        {
            get { return treeNetwork; }
        }

        /// <summary>
        /// The four menus and the browse item are exposed so the host can change them;
        /// treeNetwork_MouseUp clears every item's Tag before showing a menu.
        /// </summary>
        public ContextMenu ModuleMenu
        {
            get { return contextMenuModule; }
        }

        public ContextMenu RouterMenu
        {
            get { return contextMenuRouter; }
        }

        public ContextMenu FBlockMenu
        {
            get { return contextMenuFBlock; }
        }

        public ContextMenu DaliGPMenu
        {
            get { return contextMenuDaliGP; }
        }

        public MenuItem BrowseFB
        {
            get { return mnuBrowseFB; }
        }

        /// <summary>
        /// The failed lamps last reported by the engine: module, lamp number and failure kind
        /// (1 lamp, 2 ballast).
        /// </summary>
        public List<(string, int, int)> LampFailuresAccumulated
        {
            // pollEngine replaces this list with the engine's new one on every poll, so a caller
            // that keeps the returned reference keeps the older readings.
            get { return lampFailuresAccumulated; }
        }

        /// <summary>The device of the selected node, or null.</summary>
        public string SelectedAppDevice
        {
            // Null for the network and channel nodes; for the interface node it is the
            // NetworkInterfaceNode text.
            get { return nodeDevice(treeNetwork.SelectedNode); }
        }

        public bool ShowDescriptionPanel
        {
            get { return txtDescription.Visible; }
            // The splitter follows the text box. AfterSelect fills the text only while the panel
            // is visible, so turning it on shows old text until the next selection.
            set
            {
                txtDescription.Visible = value;
                splitterDescription.Visible = value;
            }
        }

        /// <summary>
        /// Read only by RefreshNetworkTree; when false, devices matching EmergencyModulePattern are
        /// left out of the tree but still get an entry in channels.
        /// </summary>
        public bool ShowEmergencySensors { get; set; } = true;
        /// <summary>
        /// Read at rebuild time; when set, the interface node is added as the root's first child.
        /// </summary>
        public bool ShowLNSNetworkInterface { get; set; }
        public bool ShowModulesInSubsystem1 { get; set; }
        /// <summary>
        /// Read when a device is expanded; when false, function blocks get no expand glyph.
        /// Already-loaded nodes keep their state until the tree is rebuilt.
        /// </summary>
        public bool ShowNetworkVariables { get; set; } = true;
        public bool IsAddressingModeActive { get; set; }
        /// <summary>
        /// A regular expression tested anywhere in the device name; a blank pattern means that no
        /// device counts as an emergency module.
        /// </summary>
        public string EmergencyModulePattern { get; set; }
        public Graphica VisualBuilder { get; set; }

        /// <summary>
        /// Host hooks, all optional; every call site checks for null before using one.
        /// </summary>
        public CheckNoFloorplansOpenService CheckNoFloorplansOpen { get; set; }
        public Action LockTimeout { get; set; }
        public Action UnlockTimeout { get; set; }
        public Func<string, string, bool> IsEmergencyFitting { get; set; }
        public Action AccumulatedLampErrors { get; set; }
        public Action<string> HighlightLampsModule { get; set; }
        public Action<string, string> HighlightFuncNames { get; set; }
        public Action<List<KeyValuePair<string, string>>> HighlightModules { get; set; }
        public IObjectOnDrawingsService ObjectOnDrawingsService { get; set; }
        public IDaliGpEditService DaliGpEditService { get; set; }

        #endregion

        /// <summary>
        /// Takes the network engine from the project server, builds the tree and starts polling.
        /// </summary>
        public void InitialiseView(IProjectServer projectServer, IDataServer dataServer, string clientDefaultDrive)
        {
            this.projectServer = projectServer;
            this.dataServer = dataServer;
            this.clientDefaultDrive = clientDefaultDrive;
            netEngine = projectServer.GetNetworkEngine();
            // With no engine the view stays empty, the timer is never started and the host is
            // expected to read ExitForm.
            ExitForm = netEngine == null;
            if (ExitForm) return;
            RefreshNetworkTree();
            // The first poll runs here, outside tmrPoll_Tick's catch, so it reports the name,
            // every lamp status, every current failure and the licence state at once, and any
            // exception it throws reaches the caller.
            pollEngine();
            tmrPoll.Enabled = true;
        }

        #region Tree

        /// <summary>
        /// Rebuilds the tree from the engine: the network, its channels and their devices.
        /// Function blocks and network variables are read when a node is expanded.
        /// </summary>
        public void RefreshNetworkTree()
        {
            if (netEngine == null) return;
            // BeginUpdate and EndUpdate are paired through the finally block, so the tree never
            // stays frozen if the engine throws.
            treeNetwork.BeginUpdate();
            try
            {
                // Clearing drops every loaded and expanded subtree; new device nodes start
                // unloaded and read the engine again when expanded.
                treeNetwork.Nodes.Clear();
                string name = netEngine.GetNetworkName();
                TreeNode root = new TreeNode(string.IsNullOrEmpty(name) ? "Network" : name, ImgNetwork, ImgNetwork);
                root.Tag = new NodeInfo(NodeKind.Network, null, null, null);
                treeNetwork.Nodes.Add(root);
                if (ShowLNSNetworkInterface)
                {
                    TreeNode ni = new TreeNode(NetworkInterfaceNode, ImgDevice, ImgDevice);
                    ni.Tag = new NodeInfo(NodeKind.Interface, NetworkInterfaceNode, null, null);
                    root.Nodes.Add(ni);
                }
                // channels is rebuilt from scratch here, so the next poll compares channel moves
                // against the values read now.
                channels.Clear();
                // Case-insensitive, so devices on "Ch1" and "ch1" share one node, which is
                // labelled with the spelling seen first.
                Dictionary<string, TreeNode> channelNodes = new Dictionary<string, TreeNode>(StringComparer.InvariantCultureIgnoreCase);
                foreach (string device in netEngine.GetAllAppDeviceNames())
                {
                    // A device with no channel is grouped under "" and shown as "(no channel)".
                    string channel = netEngine.GetAppDevicesChannel(device) ?? "";
                    // Recorded before the emergency filter, so hidden devices still have a known
                    // channel.
                    channels[device] = channel;
                    if (!ShowEmergencySensors && isEmergencyModule(device)) continue;
                    TreeNode channelNode;
                    if (!channelNodes.TryGetValue(channel, out channelNode))
                    {
                        channelNode = new TreeNode(channel == "" ? "(no channel)" : channel, ImgChannel, ImgChannel);
                        channelNode.Tag = new NodeInfo(NodeKind.Channel, null, null, null) { Channel = channel };
                        channelNodes.Add(channel, channelNode);
                        // Channel nodes appear in the order in which their first device is
                        // returned by the engine.
                        root.Nodes.Add(channelNode);
                    }
                    channelNode.Nodes.Add(createDeviceNode(device));
                }
                root.Expand();
            }
            finally
            {
                treeNetwork.EndUpdate();
            }
        }

        private bool isEmergencyModule(string device)
        {
            // Regex.IsMatch finds a match anywhere unless the pattern is anchored; for example,
            // the pattern "EM" matches "ROOM-EM1". An invalid pattern throws ArgumentException.
            return !string.IsNullOrWhiteSpace(EmergencyModulePattern) &&
                System.Text.RegularExpressions.Regex.IsMatch(device, EmergencyModulePattern);
        }

        private TreeNode createDeviceNode(string device)
        {
            TreeNode node = new TreeNode(device, ImgDevice, ImgDevice);
            node.Tag = new NodeInfo(NodeKind.Device, device, null, null);
            // The empty placeholder child makes the expand glyph show; treeNetwork_BeforeExpand
            // removes it on the first expansion.
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private void treeNetwork_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            NodeInfo info = e.Node.Tag as NodeInfo;
            // Loaded makes each node read the engine only once; network, channel and interface
            // nodes are never loaded from here.
            if (info == null || info.Loaded || netEngine == null) return;
            if (info.Kind != NodeKind.Device && info.Kind != NodeKind.FuncBlock) return;
            info.Loaded = true;
            // Removes the placeholder before the real children are added.
            e.Node.Nodes.Clear();
            if (info.Kind == NodeKind.Device)
            {
                foreach (string fb in netEngine.GetFuncBlocks(info.Device))
                {
                    TreeNode fbNode = new TreeNode(fb, ImgFuncBlock, ImgFuncBlock);
                    fbNode.Tag = new NodeInfo(NodeKind.FuncBlock, info.Device, fb, null);
                    if (ShowNetworkVariables) fbNode.Nodes.Add(new TreeNode());
                    else ((NodeInfo)fbNode.Tag).Loaded = true;
                    e.Node.Nodes.Add(fbNode);
                }
            }
            else
            {
                foreach (string nv in netEngine.GetNVs(info.Device, info.FuncBlock))
                {
                    TreeNode nvNode = new TreeNode(nv, ImgNv, ImgNv);
                    // Network variable nodes are leaves, marked loaded from the start.
                    nvNode.Tag = new NodeInfo(NodeKind.Nv, info.Device, info.FuncBlock, nv) { Loaded = true };
                    e.Node.Nodes.Add(nvNode);
                }
            }
        }

        /// <summary>
        /// Selects the node of the given channel, device, function block and network variable;
        /// empty parts are skipped, so ("", "LNS Network Interface", "", "") selects the network
        /// interface.
        /// </summary>
        public void NavigateTo(string channel, string device, string funcBlock, string nv)
        {
            if (treeNetwork.Nodes.Count == 0) return;
            TreeNode found = null;
            // Only the root's children are scanned: the channel nodes and, when shown, the
            // interface node.
            foreach (TreeNode node in treeNetwork.Nodes[0].Nodes)
            {
                NodeInfo info = (NodeInfo)node.Tag;
                if (info.Kind == NodeKind.Interface)
                {
                    // The interface node matches on the device text alone, whatever the channel;
                    // the loop then goes on, but channel nodes only win if one of them holds a
                    // device with that same name.
                    if (string.Equals(device, NetworkInterfaceNode, StringComparison.InvariantCultureIgnoreCase)) found = node;
                    continue;
                }
                // An empty channel matches any channel node.
                if (!string.IsNullOrEmpty(channel) && !string.Equals(info.Channel, channel, StringComparison.InvariantCultureIgnoreCase)) continue;
                if (string.IsNullOrEmpty(device))
                {
                    // With no device, the first matching channel node is the result.
                    found = node;
                    break;
                }
                TreeNode deviceNode = findChild(node, device);
                // The device is not in this channel, so the search moves on to the next channel
                // node.
                if (deviceNode == null) continue;
                found = deviceNode;
                if (!string.IsNullOrEmpty(funcBlock))
                {
                    // Expand fires BeforeExpand synchronously, which loads the function blocks, so
                    // findChild can see them on the next line.
                    deviceNode.Expand();
                    TreeNode fbNode = findChild(deviceNode, funcBlock);
                    if (fbNode != null)
                    {
                        found = fbNode;
                        if (!string.IsNullOrEmpty(nv))
                        {
                            fbNode.Expand();
                            // Falls back to the function block when the variable is not found; for
                            // example, ("", "Dev1", "FB1", "nvoX") selects FB1 when nvoX is
                            // absent.
                            found = findChild(fbNode, nv) ?? fbNode;
                        }
                    }
                }
                // Stops at the first channel holding the device, even when the function block was
                // not found there.
                break;
            }
            if (found != null)
            {
                treeNetwork.SelectedNode = found;
                found.EnsureVisible();
            }
        }

        private static TreeNode findChild(TreeNode parent, string text)
        {
            foreach (TreeNode child in parent.Nodes)
                if (string.Equals(child.Text, text, StringComparison.InvariantCultureIgnoreCase)) return child;
            return null;
        }

        private static string nodeDevice(TreeNode node)
        {
            NodeInfo info = node == null ? null : node.Tag as NodeInfo;
            return info == null ? null : info.Device;
        }

        private void treeNetwork_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The text is only refreshed while the panel is shown and an engine exists.
            if (!txtDescription.Visible || netEngine == null) return;
            NodeInfo info = e.Node.Tag as NodeInfo;
            txtDescription.Text = info == null ? "" : describe(info);
        }

        private string describe(NodeInfo info)
        {
            try
            {
                switch (info.Kind)
                {
                    case NodeKind.Device:
                        // Makes three engine calls; an exception from any of them is caught below.
                        return "Device: " + info.Device + Environment.NewLine +
                            "Programme ID: " + netEngine.GetAppDeviceProgrammeID(info.Device) + Environment.NewLine +
                            "Channel: " + netEngine.GetAppDevicesChannel(info.Device) + Environment.NewLine +
                            "Template: " + netEngine.GetDeviceTemplateName(info.Device);
                    case NodeKind.FuncBlock:
                        return "Function block: " + info.Device + "." + info.FuncBlock;
                    case NodeKind.Nv:
                        return info.Device + "." + info.FuncBlock + "." + info.Nv + " = " +
                            netEngine.GetNVValue(info.Device, info.FuncBlock, info.Nv);
                    case NodeKind.Channel:
                        return "Channel: " + info.Channel;
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown in place of the description.
                return ex.Message;
            }
            // Network and interface nodes have no description.
            return "";
        }

        private void treeNetwork_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            TreeNode node = treeNetwork.GetNodeAt(e.X, e.Y);
            if (node == null) return;
            // Selecting the clicked node makes menuTarget's fallback use it.
            treeNetwork.SelectedNode = node;
            NodeInfo info = (NodeInfo)node.Tag;
            ContextMenu menu = null;
            switch (info.Kind)
            {
                case NodeKind.Network:
                case NodeKind.Channel:
                case NodeKind.Interface:
                    menu = contextMenuRouter;
                    break;
                case NodeKind.Device:
                    menu = contextMenuModule;
                    break;
                case NodeKind.FuncBlock:
                    // Function blocks whose names start with "DaliGp" get the DALI group menu; all
                    // others get the plain function block menu.
                    menu = isDaliGroup(info.FuncBlock) ? contextMenuDaliGP : contextMenuFBlock;
                    break;
            }
            // Network variable nodes have no menu.
            if (menu == null) return;
            // With the Tags cleared, the menu handlers fall back to the selected node instead of a
            // target left on a shared item.
            foreach (MenuItem item in menu.MenuItems) item.Tag = null;
            // Availability is checked when the menu opens; mnuDaliGpEdit_Click checks it again
            // when the item is clicked.
            mnuDaliGpEdit.Enabled = DaliGpEditService != null && DaliGpEditService.Available();
            // Asks the engine for the device's function blocks on every right-click of a device.
            mnuModuleHighlight.Visible = info.Kind == NodeKind.Device && highlightSource(info.Device) != null;
            menu.Show(treeNetwork, e.Location);
        }

        private static bool isDaliGroup(string funcBlock)
        {
            // Case-insensitive prefix test; null gives false.
            return funcBlock != null && funcBlock.StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase);
        }

        private void treeNetwork_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            NodeInfo info = e.Node.Tag as NodeInfo;
            if (info == null || info.Kind != NodeKind.Device) return;
            HighlightLampsModule?.Invoke(info.Device);
        }

        /// <summary>
        /// Dragging a device, function block or network variable onto a floor plan carries a
        /// DraggedObject[] describing it.
        /// </summary>
        private void treeNetwork_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            NodeInfo info = node == null ? null : node.Tag as NodeInfo;
            // Network and channel nodes have no device, and the interface node is excluded, so
            // none of them can be dragged.
            if (info == null || info.Device == null || info.Kind == NodeKind.Interface) return;
            DraggedObject dragged = new DraggedObject
            {
                Type = info.Kind.ToString(),
                Device = info.Device,
                LonMarkObject = info.FuncBlock ?? "",
                NetworkVariable = info.Nv ?? "",
                Command = "",
                OldCommand = "",
                SCPTdirection = "",
                Subsystem = channels.TryGetValue(info.Device, out var ch) ? ch : "",
                FullPath = node.FullPath
            };
            // The drag data is a one-element DraggedObject array, offered as a copy.
            treeNetwork.DoDragDrop(new DraggedObject[] { dragged }, DragDropEffects.Copy);
        }

        #endregion

        #region Menus

        /// <summary>
        /// A copied menu item carries "device.function" in its Tag; otherwise the selected node
        /// is used.
        /// </summary>
        private (string device, string funcBlock) menuTarget(object sender)
        {
            MenuItem item = sender as MenuItem;
            string tag = item == null ? null : item.Tag as string;
            if (!string.IsNullOrEmpty(tag))
            {
                int dot = tag.IndexOf('.');
                // The Tag is split at the first dot: "Dev1.FB2.x" gives ("Dev1", "FB2.x") and
                // "Dev1" gives ("Dev1", null).
                return dot < 0 ? (tag, null) : (tag.Substring(0, dot), tag.Substring(dot + 1));
            }
            NodeInfo info = treeNetwork.SelectedNode == null ? null : treeNetwork.SelectedNode.Tag as NodeInfo;
            // A device node gives (device, null); network and channel nodes give a null device, so
            // the handlers do nothing for them.
            return info == null ? (null, null) : (info.Device, info.FuncBlock);
        }

        private void mnuFind_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            if (target.device == null) return;
            // When CheckNoFloorplansOpen returns true and both services are set, the server looks
            // up the drawings that hold the device and the result goes to HighlightModules;
            // otherwise the event is raised.
            if (CheckNoFloorplansOpen != null && CheckNoFloorplansOpen() && HighlightModules != null && ObjectOnDrawingsService != null)
            {
                HighlightModules(ObjectOnDrawingsService.FindDevicesInDrawingsFromServer(new List<string> { target.device }));
                return;
            }
            OnFindOnDrawingEvent?.Invoke(target.device, target.funcBlock ?? "");
        }

        private void mnuModuleHighlight_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            string source = target.device == null ? null : highlightSource(target.device);
            // Passes the category name from highlightSource together with the device.
            if (source != null) HighlightFuncNames?.Invoke(source, target.device);
        }

        /// <summary>
        /// The kind of a sensor, switch or PD module, from its function blocks, as the highlight
        /// names it; null for any other device.
        /// </summary>
        private string highlightSource(string device)
        {
            if (netEngine == null) return null;
            // The first function block that starts with one of the prefixes decides; for example,
            // blocks ["Lamp1", "OC1"] give "PRESENCE". The emergency prefix includes a trailing
            // space.
            foreach (string fb in netEngine.GetFuncBlocks(device))
            {
                if (fb.StartsWith("Emergency Sensor ", StringComparison.OrdinalIgnoreCase)) return "EMSENSORS";
                if (fb.StartsWith("SW", StringComparison.OrdinalIgnoreCase)) return "SWITCHES";
                if (fb.StartsWith("OC", StringComparison.OrdinalIgnoreCase)) return "PRESENCE";
            }
            return null;
        }

        private void mnuDaliGpFind_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            if (target.device == null) return;
            OnFindGroupsOnDrawingEvent?.Invoke(target.device, target.funcBlock ?? "");
        }

        private void mnuDaliGpEdit_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            if (target.device == null || DaliGpEditService == null || !DaliGpEditService.Available()) return;
            DaliGpEditService.EditDaliGroup(target.device, target.funcBlock);
        }

        private void mnuModuleProperties_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            if (target.device == null || netEngine == null) return;
            // Builds a device NodeInfo on the spot, so this also works for a target taken from a
            // menu Tag.
            MessageBox.Show(this, describe(new NodeInfo(NodeKind.Device, target.device, null, null)), "Device properties");
        }

        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            RefreshNetworkTree();
        }

        /// <summary>
        /// Shows the current values of the network variables of a function block.
        /// </summary>
        private void mnuBrowseFB_Click(object sender, EventArgs e)
        {
            var target = menuTarget(sender);
            // Needs a function block, so a device-only target does nothing.
            if (target.device == null || target.funcBlock == null || netEngine == null) return;
            // LockTimeout is paired with UnlockTimeout in the finally block, so the unlock also
            // runs when an engine read throws.
            LockTimeout?.Invoke();
            try
            {
                StringBuilder text = new StringBuilder();
                foreach (string nv in netEngine.GetNVs(target.device, target.funcBlock))
                    text.AppendLine(nv + " = " + netEngine.GetNVValue(target.device, target.funcBlock, nv));
                MessageBox.Show(this, text.Length == 0 ? "No network variables." : text.ToString(), target.device + "." + target.funcBlock);
            }
            finally
            {
                UnlockTimeout?.Invoke();
            }
        }

        /// <summary>
        /// For each "device.function" of the item's Tag (';'-separated), compares the attribute
        /// values of the output rule now assigned to it with prevAttrs and, when applyChanges is
        /// set, writes the changed ones as configuration properties. Returns the changes as
        /// "device.function.attribute=value".
        /// </summary>
        public List<string> ApplyOrCheckOutputRule(MenuItem item, Dictionary<string, string> prevAttrs, bool applyChanges)
        {
            List<string> changes = new List<string>();
            string tag = item == null ? null : item.Tag as string;
            // An empty Tag or a missing data server gives an empty list and writes nothing.
            if (string.IsNullOrEmpty(tag) || dataServer == null) return changes;
            // Entries without a dot are dropped and the others are split at the first dot:
            // "D1.Lamp1;D2.Lamp3;x" gives (D1, Lamp1) and (D2, Lamp3).
            List<(string device, string fb)> targets = tag.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(t => t.Contains("."))
                .Select(t => (t.Substring(0, t.IndexOf('.')), t.Substring(t.IndexOf('.') + 1))).ToList();
            // Maps a "device.function" key to its rule name, keeping the first rule when a key
            // appears more than once.
            Dictionary<string, string> rulesOfLamps = dataServer.GetOutputRulesByModules(targets.Select(t => t.device).Distinct().ToList())
                .GroupBy(r => r.Item1, StringComparer.InvariantCultureIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Item2, StringComparer.InvariantCultureIgnoreCase);
            // Maps a rule name to its id, case-insensitively; if two rules share a name, the first
            // one wins.
            Dictionary<string, int> ruleIds = dataServer.GetAllOutputRules()
                .GroupBy(r => r.Name, StringComparer.InvariantCultureIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Id, StringComparer.InvariantCultureIgnoreCase);
            RuleTree ruleTree = new RuleTree(dataServer);
            foreach (var target in targets)
            {
                string rule;
                int ruleId;
                // A target with no assigned rule, or a rule name with no id, yields no attributes
                // and so no changes.
                Dictionary<string, string> attrs = rulesOfLamps.TryGetValue(target.device + "." + target.fb, out rule) && ruleIds.TryGetValue(rule, out ruleId)
                    ? ruleTree.GetRuleNode(ruleId).GetAttributeValues().ToDictionary(a => a.Name, a => a.Value)
                    : new Dictionary<string, string>();
                foreach (var attr in attrs)
                {
                    string prev;
                    // prevAttrs is shared by all targets: with prevAttrs {Level=50} and rule
                    // attributes {Level=50, Fade=2}, only "D1.Lamp1.Fade=2" is reported.
                    if (prevAttrs != null && prevAttrs.TryGetValue(attr.Key, out prev) && prev == attr.Value) continue;
                    changes.Add(target.device + "." + target.fb + "." + attr.Key + "=" + attr.Value);
                    // Changes are listed even when they are not written, so applyChanges = false
                    // works as a check only.
                    if (applyChanges && netEngine != null)
                        netEngine.SetConfigProperty(target.device, target.fb, attr.Key, attr.Value);
                }
            }
            return changes;
        }

        #endregion

        #region Devices

        /// <summary>
        /// Adds the output variables of a device to a monitor set.
        /// </summary>
        public void AddDeviceToMonitorSet(string device, string monitorSet)
        {
            // A blank monitor set name or a missing engine adds nothing. Only variables whose
            // names start with "nvo" are added, with one engine call per variable.
            if (netEngine == null || string.IsNullOrWhiteSpace(monitorSet)) return;
            foreach (string fb in netEngine.GetFuncBlocks(device))
                foreach (string nv in netEngine.GetNVs(device, fb))
                    if (nv.StartsWith("nvo", StringComparison.OrdinalIgnoreCase))
                        netEngine.AddNvPoint(monitorSet, device, fb, nv);
        }

        /// <summary>
        /// In addressing mode gives the module the lowest short address (0-63) not yet given in
        /// this session, within the 16 addresses of deviceGroup when one is set. Returns null and
        /// the address, or a fault text.
        /// </summary>
        public string AddressingViewAssignAddress(string moduleName, int? deviceGroup, out int shortAddress)
        {
            // Stays -1 whenever a fault text is returned.
            shortAddress = -1;
            if (!IsAddressingModeActive) return "Addressing mode is not active";
            // Reads the engine's full device list on every call and compares names
            // case-insensitively.
            if (netEngine == null || !netEngine.GetAllAppDeviceNames().Cast<string>().Contains(moduleName, StringComparer.InvariantCultureIgnoreCase))
                return "Unknown module " + moduleName;
            HashSet<int> used;
            if (!assignedAddresses.TryGetValue(moduleName, out used))
                assignedAddresses[moduleName] = used = new HashSet<int>();
            // Group g covers addresses 16g to 16g+15: group 2 gives 32 to 47. Group 4 starts at
            // 64, so the loop never runs and the result is "No free address".
            int first = deviceGroup.HasValue ? deviceGroup.Value * 16 : 0;
            int last = deviceGroup.HasValue ? first + 15 : 63;
            for (int sa = first; sa <= last && sa <= 63; sa++)
            {
                if (used.Contains(sa)) continue;
                // The address is recorded before returning, so the next call for the same module
                // gets the next free one.
                used.Add(sa);
                shortAddress = sa;
                return null;
            }
            return "No free address on " + moduleName;
        }

        #endregion

        #region Polling

        private void tmrPoll_Tick(object sender, EventArgs e)
        {
            // WinForms timer ticks run on the UI thread, so this guard only matters if a poll
            // pumps messages, for example through a modal dialog opened by an event handler.
            if (polling) return;
            polling = true;
            try
            {
                pollEngine();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the timer keeps running; the next tick tries again.
                ExceptionLog.Write(ex);
            }
            finally
            {
                polling = false;
            }
        }

        /// <summary>
        /// Reads the engine's state and raises an event for each thing that changed since the
        /// last read; the first read reports everything.
        /// </summary>
        private void pollEngine()
        {
            if (netEngine == null) return;

            // A null name becomes "", so the first poll always differs from the initial null.
            string name = netEngine.GetNetworkName() ?? "";
            if (name != networkName)
            {
                networkName = name;
                OnNetworkEvent?.Invoke(this, name);
            }

            Dictionary<string, string> statuses = netEngine.GetLampStatuses() ?? new Dictionary<string, string>();
            foreach (var status in statuses)
            {
                string old;
                // Raises for new modules and changed statuses; a module that disappears raises
                // nothing.
                if (lampStatuses.TryGetValue(status.Key, out old) && old == status.Value) continue;
                OnLampStatusEvent?.Invoke(this, status.Key, status.Value);
            }
            // Stores a copy, so later changes to the engine's dictionary do not affect the next
            // comparison.
            lampStatuses = new Dictionary<string, string>(statuses);

            List<(string, int, int)> failures = netEngine.GetLampFailures() ?? new List<(string, int, int)>();
            bool failuresChanged = false;
            // Set difference by tuple value: going from {(M1,1,1)} to {(M1,1,2)} raises a ballast
            // failure for (M1,1,2) and clears the lamp failure for (M1,1,1).
            foreach (var failure in failures.Except(lampFailuresAccumulated))
            {
                failuresChanged = true;
                raiseFailure(failure, true);
            }
            foreach (var failure in lampFailuresAccumulated.Except(failures))
            {
                failuresChanged = true;
                raiseFailure(failure, false);
            }
            // Keeps the engine's own list object as the new baseline.
            lampFailuresAccumulated = failures;
            // Runs once per poll, whatever the number of changes.
            if (failuresChanged) AccumulatedLampErrors?.Invoke();

            foreach (string device in netEngine.GetAllAppDeviceNames())
            {
                string channel = netEngine.GetAppDevicesChannel(device) ?? "";
                string old;
                // Only devices already known with a different channel raise the event; new devices
                // are recorded silently, and the tree is not rebuilt.
                if (channels.TryGetValue(device, out old) && old != channel)
                    OnChannelChangedEvent?.Invoke(this, device, channel);
                channels[device] = channel;
            }

            bool valid = projectServer.IsLicenseValid(LicenseTypes.Lightscape);
            if (licenseValid != valid)
            {
                licenseValid = valid;
                OnNELicense?.Invoke(this, valid ? "Network engine licence is valid" : "Network engine licence is not valid");
            }

            // A null override leaves the stored value unchanged, so no event is raised.
            TimingOverride ovr = projectServer.TimingOverride;
            if (ovr != null)
            {
                var value = (ovr.Enabled, ovr.OverrideFrom, ovr.OverrideTo);
                // Tuple equality compares the enabled flag and both times.
                if (timingOverride == null || !timingOverride.Value.Equals(value))
                {
                    bool first = timingOverride == null;
                    timingOverride = value;
                    if (!first) OnPRJTimingOverride?.Invoke(this, ovr.Enabled, ovr.OverrideFrom, ovr.OverrideTo);
                }
            }
        }

        private void raiseFailure((string, int, int) failure, bool failed)
        {
            // For example, (M1, 3, 2) raises the ballast event for module M1 with lamp "Lamp3".
            string lamp = "Lamp" + failure.Item2;
            if (failure.Item3 == BallastFailure)
                OnBallastFailureEvent?.Invoke(this, failure.Item1, lamp, failed);
            else
                OnLampFailureEvent?.Invoke(this, failure.Item1, lamp, failed);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns the image list and the poll timer, so disposing it also stops the
            // ticks.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private enum NodeKind
        {
            Network,
            Interface,
            Channel,
            Device,
            FuncBlock,
            Nv
        }

        /// <summary>
        /// Tag of every tree node. The network node has no device; the interface node's device is
        /// the NetworkInterfaceNode text; a channel node sets only Channel; function block and
        /// variable nodes add FuncBlock and Nv to the device.
        /// </summary>
        private class NodeInfo
        {
            public NodeInfo(NodeKind kind, string device, string funcBlock, string nv)
            {
                Kind = kind;
                Device = device;
                FuncBlock = funcBlock;
                Nv = nv;
            }

            public NodeKind Kind { get; }
            public string Device { get; }
            public string FuncBlock { get; }
            public string Nv { get; }
            /// <summary>
            /// Set only on channel nodes, after construction.
            /// </summary>
            public string Channel { get; set; }
            /// <summary>
            /// True once the children have been read from the engine, or when the node can have no
            /// children.
            /// </summary>
            public bool Loaded { get; set; }
        }
    }
}
