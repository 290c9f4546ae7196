/*
 * Shows summary alarm zones as a tree, with one top node per zone id and one child per module row
 * listing how many bits are set in each mask column. Rows from the data server are grouped by
 * SAZ_Id, so a zone with several module rows still yields one top node, tagged with that id.
 * Delete acts on the top node of the current selection and then reloads; Refresh reloads from the
 * server.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAlarms : Form
    {
        private INetworkEngine net;
        private IProjectServer projectServer;
        private IDataServer dataServer;
        private string defaultDrive;
        private TreeView tvZones;
        private Button btnRefresh;
        private Button btnDelete;
        private Button btnClose;

        public frmAlarms(INetworkEngine net, IProjectServer projectServer, IDataServer dataServer, ImageList images, string defaultDrive)
        {
            InitializeComponent();
            this.net = net;
            this.projectServer = projectServer;
            this.dataServer = dataServer;
            this.defaultDrive = defaultDrive;
            tvZones.ImageList = images;
            loadZones();
        }

        public static void OpenOnZone(INetworkEngine net, IProjectServer projectServer, IDataServer dataServer, ImageList images, string defaultDrive, string zoneName)
        {
            using (var frm = new frmAlarms(net, projectServer, dataServer, images, defaultDrive))
            {
                // Only top-level nodes are searched, and the first one with matching text is
                // selected. With no match, the form opens with nothing selected.
                var node = frm.tvZones.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == zoneName);
                if (node != null)
                {
                    node.Expand();
                    frm.tvZones.SelectedNode = node;
                }
                frm.ShowDialog();
            }
        }

        private void loadZones()
        {
            DataTable zones = dataServer.GetSummaryAlarmZones();
            // Any column whose name contains mask, in any case, is treated as a bit mask column.
            var maskColumns = zones.Columns.Cast<DataColumn>().Where(c => c.ColumnName.IndexOf("mask", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            tvZones.BeginUpdate();
            tvZones.Nodes.Clear();
            foreach (var zone in zones.Rows.Cast<DataRow>().GroupBy(r => Convert.ToInt32(r["SAZ_Id"])))
            {
                var first = zone.First();
                // A missing column, or a null or non-bool value, counts as not a runtime zone.
                bool runtime = zones.Columns.Contains("Is_Runtime_Zone") && first["Is_Runtime_Zone"] is bool && (bool)first["Is_Runtime_Zone"];
                var node = new TreeNode(first["Name"].ToString()) { Tag = zone.Key, ToolTipText = runtime ? "Runtime zone" : "" };
                // Rows with no module add no child, and neither do any rows when the table has no
                // Module column.
                foreach (var row in zone.Where(r => zones.Columns.Contains("Module") && r["Module"] != DBNull.Value))
                {
                    // Null mask columns are left out; with no mask values left, the child shows
                    // the module name alone.
                    string counts = string.Join(", ", maskColumns.Where(c => row[c] != DBNull.Value)
                        .Select(c => c.ColumnName + ": " + bitCount(Convert.ToInt64(row[c]))));
                    node.Nodes.Add(row["Module"] + (counts.Length > 0 ? "  (" + counts + ")" : ""));
                }
                tvZones.Nodes.Add(node);
            }
            tvZones.EndUpdate();
        }

        /// <summary>
        /// Clears the lowest set bit on each pass, so the loop runs once per set bit: 0b1011 gives
        /// 3. A negative value ends too, after at most 64 passes.
        /// </summary>
        private static int bitCount(long value)
        {
            int count = 0;
            for (; value != 0; value &= value - 1) count++;
            return count;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            var node = tvZones.SelectedNode;
            while (node != null && node.Parent != null) node = node.Parent;
            if (node == null) return;
            if (MessageBox.Show("Delete alarm zone " + node.Text + "?", "Alarms", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // Tag holds the boxed int taken from the grouping key, so the cast is exact.
            dataServer.DeleteSummaryAlarmZone((int)node.Tag);
            loadZones();
        }

        private void InitializeComponent()
        {
            this.tvZones = new TreeView();
            this.btnRefresh = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // tvZones
            // 
            this.tvZones.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tvZones.HideSelection = false;
            this.tvZones.Location = new Point(12, 12);
            this.tvZones.ShowNodeToolTips = true;
            this.tvZones.Size = new Size(460, 380);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRefresh.Location = new Point(12, 400);
            this.btnRefresh.Size = new Size(75, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += (s, e) => loadZones();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Location = new Point(93, 400);
            this.btnDelete.Size = new Size(90, 23);
            this.btnDelete.Text = "Delete zone";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(397, 400);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmAlarms
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(484, 435);
            this.Controls.AddRange(new Control[] { this.tvZones, this.btnRefresh, this.btnDelete, this.btnClose });
            this.Name = "frmAlarms";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alarm Zones";
            this.ResumeLayout(false);
        }
    }
}
