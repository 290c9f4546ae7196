/*
 * Lists every application device the network engine reports, with its programme ID, channel and
 * template, and can save the table as CSV. The devices table is created once and bound to the
 * grid. loadDevices refills it in place at construction and on Refresh, so the grid and the export
 * read the same rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmExportDatabase : Form
    {
        private readonly INetworkEngine net;
        private readonly DataTable devices = new DataTable("Devices");
        private DataGridView grdDevices;
        private Button btnRefresh;
        private Button btnExport;
        private Button btnClose;

        public frmExportDatabase(INetworkEngine net)
        {
            this.net = net;
            InitializeComponent();
            devices.Columns.Add("Device");
            devices.Columns.Add("ProgrammeID");
            devices.Columns.Add("Channel");
            devices.Columns.Add("Template");
            // Binding after the four columns are added lets the grid generate one column for each
            // of them.
            grdDevices.DataSource = devices;
            loadDevices();
        }

        private void InitializeComponent()
        {
            this.grdDevices = new DataGridView();
            this.btnRefresh = new Button();
            this.btnExport = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdDevices)).BeginInit();
            this.SuspendLayout();
            this.grdDevices.AllowUserToAddRows = false;
            this.grdDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdDevices.Location = new Point(12, 12);
            this.grdDevices.Name = "grdDevices";
            this.grdDevices.ReadOnly = true;
            this.grdDevices.Size = new Size(560, 300);
            this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRefresh.Location = new Point(12, 320);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExport.Location = new Point(416, 320);
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export...";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(497, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(584, 352);
            this.Controls.AddRange(new Control[] { this.grdDevices, this.btnRefresh, this.btnExport, this.btnClose });
            this.Name = "frmExportDatabase";
            this.Text = "Export Database";
            ((System.ComponentModel.ISupportInitialize)(this.grdDevices)).EndInit();
            this.ResumeLayout(false);
        }

        private void loadDevices()
        {
            // Clearing first means a refresh replaces the rows instead of appending duplicates.
            devices.Rows.Clear();
            foreach (string device in net.GetAllAppDeviceNames().Cast<string>())
                devices.Rows.Add(device, net.GetAppDeviceProgrammeID(device), "" + net.GetAppDevicesChannel(device), net.GetDeviceTemplateName(device));
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            loadDevices();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", FileName = "Devices.csv" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // The header line holds the bare column names. Every row value is quoted with
                // inner quotes doubled, so Lamp "A" becomes "Lamp ""A""".
                var lines = new[] { string.Join(",", devices.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                    .Concat(devices.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => "\"" + v.ToString().Replace("\"", "\"\"") + "\""))));
                // Writes the file in one call and replaces any existing file of that name.
                File.WriteAllLines(dlg.FileName, lines);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
