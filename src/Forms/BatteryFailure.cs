/*
 * Lists emergency sensors whose battery test failed and lets the user register new emergency
 * devices. The battery table from the data server has one row per module ("appdevice") and slots
 * battery1 to battery64, each naming the lamp on "Emergency Sensor n". loadFailures turns failed,
 * filled slots into grid rows. Get Devices adds rows locally and Save sends them to the server,
 * then reloads. Open Lamp Floor records a floor and objects to select, then closes with Abort so
 * the caller can open that floor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class BatteryFailure : Form
    {
        private readonly IDataServer dataServer;
        private readonly INetworkEngine net;
        private readonly MainForm mainForm;
        /// <summary>
        /// Kept as a field because Get Devices adds rows to it and Save sends only its pending
        /// changes.
        /// </summary>
        private DataTable batteries;
        private readonly DataTable failures = new DataTable("Failures");
        private DataGridView grdFailures;
        private Button btnGetDevices;
        private Button btnSave;
        private Button btnOpenFloor;
        private Button btnClose;

        public BatteryFailure(IProjectServer projectServer, INetworkEngine net, MainForm mainForm, IEnumerable<GraphicWindow> openWindows, string defaultDrive)
        {
            this.dataServer = projectServer.GetDataServer();
            this.net = net;
            this.mainForm = mainForm;
            InitializeComponent();
            failures.Columns.Add("Module");
            failures.Columns.Add("Sensor");
            failures.Columns.Add("Lamp");
            failures.Columns.Add("Description");
            grdFailures.DataSource = failures;
            loadFailures();
        }

        /// <summary>
        /// Must be set before Save is clicked, because btnSave_Click reads it without a null check.
        /// </summary>
        public AccessRights CurrentUser { get; set; }

        public string LampDbOfFloorToBeOpened { get; private set; }

        public List<(string modulename, string funcname)> ObjectsToBeSelected { get; } = new List<(string modulename, string funcname)>();

        private void InitializeComponent()
        {
            this.grdFailures = new DataGridView();
            this.btnGetDevices = new Button();
            this.btnSave = new Button();
            this.btnOpenFloor = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdFailures)).BeginInit();
            this.SuspendLayout();
            this.grdFailures.AllowUserToAddRows = false;
            this.grdFailures.AllowUserToDeleteRows = false;
            this.grdFailures.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdFailures.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdFailures.Location = new Point(12, 12);
            this.grdFailures.MultiSelect = false;
            this.grdFailures.Name = "grdFailures";
            this.grdFailures.ReadOnly = true;
            this.grdFailures.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdFailures.Size = new Size(600, 300);
            this.btnGetDevices.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnGetDevices.Location = new Point(12, 320);
            this.btnGetDevices.Name = "btnGetDevices";
            this.btnGetDevices.Size = new Size(90, 23);
            this.btnGetDevices.Text = "Get Devices";
            this.btnGetDevices.Click += new EventHandler(this.btnGetDevices_Click);
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSave.Location = new Point(108, 320);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(90, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnOpenFloor.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOpenFloor.Location = new Point(406, 320);
            this.btnOpenFloor.Name = "btnOpenFloor";
            this.btnOpenFloor.Size = new Size(110, 23);
            this.btnOpenFloor.Text = "Open Lamp Floor";
            this.btnOpenFloor.Click += new EventHandler(this.btnOpenFloor_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(522, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 23);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(624, 352);
            this.Controls.AddRange(new Control[] { this.grdFailures, this.btnGetDevices, this.btnSave, this.btnOpenFloor, this.btnClose });
            this.Name = "BatteryFailure";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Emergency Failures";
            ((System.ComponentModel.ISupportInitialize)(this.grdFailures)).EndInit();
            this.ResumeLayout(false);
        }

        private void loadFailures()
        {
            batteries = dataServer.GetBatteryFailure();
            // Cleared first so that the reload after Save does not duplicate rows. When there are
            // no modules, the grid is left empty.
            failures.Rows.Clear();
            string[] modules = batteries.AsEnumerable().Select(r => r.Field<string>("appdevice")).Where(m => !string.IsNullOrEmpty(m)).Distinct().ToArray();
            if (modules.Length == 0) return;
            // Both result tables are fetched once for all modules, and hasFailed then searches
            // these lists for each sensor.
            var results = dataServer.GetEMTestResultsForModules(modules).AsEnumerable().ToList();
            var legacy = dataServer.GetEmergencyTestResultsForModules(modules).AsEnumerable().ToList();
            foreach (DataRow row in batteries.Rows)
            {
                string module = row.Field<string>("appdevice");
                for (int i = 1; i <= 64; i++)
                {
                    // An empty slot or DBNull (which becomes null through "as") is skipped. For
                    // example, battery3 = "L1.Lamp2" with a failed Emergency Sensor 3 adds
                    // (module, "Emergency Sensor 3", "L1.Lamp2", description).
                    string lamp = row["battery" + i] as string;
                    string sensor = "Emergency Sensor " + i;
                    if (string.IsNullOrEmpty(lamp) || !hasFailed(module, sensor, results, legacy)) continue;
                    failures.Rows.Add(module, sensor, lamp, dataServer.GetBatteryFailureDescription(module, sensor));
                }
            }
        }

        /// <summary>
        /// The newer results win whenever either pass flag is set, and the sensor counts as failed
        /// if either flag is false. Functional true with duration null gives not failed; functional
        /// null with duration false gives failed. Only when both flags are null, or there is no
        /// row, is the legacy test_status checked. Names are matched exactly and case-sensitively.
        /// </summary>
        private static bool hasFailed(string module, string sensor, List<DataRow> results, List<DataRow> legacy)
        {
            DataRow result = results.FirstOrDefault(r => r.Field<string>("MODULE") == module && r.Field<string>("DEVICE_NAME") == sensor);
            if (result != null && (result.Field<bool?>("LAST_FUNCTIONAL_PASS").HasValue || result.Field<bool?>("LAST_DURATION_PASS").HasValue))
                return result.Field<bool?>("LAST_FUNCTIONAL_PASS") == false || result.Field<bool?>("LAST_DURATION_PASS") == false;
            DataRow old = legacy.FirstOrDefault(r => r.Field<string>("MODULE") == module && r.Field<string>("DEVICE_NAME") == sensor);
            return old != null && (ObjectEmTestResult)old.Field<short>("test_status") == ObjectEmTestResult.Failed;
        }

        private void btnGetDevices_Click(object sender, EventArgs e)
        {
            // The module names already in the table, matched case-insensitively. A null appdevice
            // counts as "".
            var known = new HashSet<string>(batteries.AsEnumerable().Select(r => r.Field<string>("appdevice") ?? ""), StringComparer.InvariantCultureIgnoreCase);
            foreach (string device in net.GetAllAppDeviceNames().Cast<string>())
            {
                if (known.Contains(device) || !net.GetFuncBlocks(device).Cast<string>().Any(f => f.StartsWith("Emergency Sensor ", StringComparison.OrdinalIgnoreCase)))
                    continue;
                DataRow row = batteries.NewRow();
                row["appdevice"] = device;
                // New slots start as "" so that loadFailures skips them until a lamp is filled in.
                for (int i = 1; i <= 64; i++)
                    row["battery" + i] = "";
                batteries.Rows.Add(row);
            }
            // GetChanges also counts unsaved rows from earlier clicks, so the message reflects all
            // pending additions.
            MessageBox.Show(this, batteries.GetChanges() == null ? "No new emergency devices found" : "New emergency devices found; click Save to keep them", "Get Devices");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CurrentUser.HasAccessTo(AccessRights.Features.EmergencyLighting))
            {
                MessageBox.Show(this, "You do not have the rights to change the emergency devices", "Save");
                return;
            }
            // Null when nothing was added or changed, and in that case nothing is sent. After
            // saving, loadFailures replaces the table with a fresh copy from the server.
            DataTable changes = batteries.GetChanges();
            if (changes == null) return;
            dataServer.SetBatteryFailure(changes);
            loadFailures();
        }

        private void btnOpenFloor_Click(object sender, EventArgs e)
        {
            if (grdFailures.CurrentRow == null) return;
            // The grid is bound to a DataTable, so each bound item is a DataRowView.
            DataRow row = ((DataRowView)grdFailures.CurrentRow.DataBoundItem).Row;
            string module = row.Field<string>("Module");
            string sensor = row.Field<string>("Sensor");
            // Takes the first key of the dictionary returned for the sensor. Null means the sensor
            // was found on no floor.
            LampDbOfFloorToBeOpened = mainForm.FindEmSensorInDrawingsFromServer(module, sensor).Keys.FirstOrDefault();
            if (LampDbOfFloorToBeOpened == null)
            {
                MessageBox.Show(this, "The sensor " + module + "." + sensor + " is not on any floor", "Open Lamp Floor");
                return;
            }
            // A lamp written as "L1.Lamp2" is also selected as ("L1", "Lamp2"). Without a dot,
            // only the sensor is selected.
            string[] lamp = row.Field<string>("Lamp").Split('.');
            ObjectsToBeSelected.Clear();
            ObjectsToBeSelected.Add((module, sensor));
            if (lamp.Length > 1)
                ObjectsToBeSelected.Add((lamp[0], lamp[1]));
            // Setting DialogResult closes a dialog shown with ShowDialog. The caller then reads
            // LampDbOfFloorToBeOpened and ObjectsToBeSelected.
            DialogResult = DialogResult.Abort;
        }
    }
}
