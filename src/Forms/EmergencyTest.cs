/*
 * Lists emergency-lighting devices in a read-only grid and acts on the selected rows. It can start
 * functional or duration tests, open one device's history, or collect devices and their associated
 * lamps for the caller to select on a floor view. Every action reads the module and device_name
 * columns of the rows behind the grid selection. Starting a test needs the EmergencyLighting
 * right, no demo mode, and OnNetAndAttached set by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class EmergencyTest : Form
    {
        private readonly IProjectServer projectServer;
        private readonly IDataServer dataServer;
        private readonly INetworkEngine net;
        private readonly AccessRights currentUser;
        private readonly bool demoMode;
        private DataGridView grdDevices;
        private Button btnFunctional;
        private Button btnDuration;
        private Button btnHistory;
        private Button btnShowOnFloor;
        private Button btnClose;

        public EmergencyTest(IProjectServer projectServer, INetworkEngine net, AccessRights currentUser, bool demoMode, string defaultDrive)
        {
            this.projectServer = projectServer;
            this.dataServer = projectServer.GetDataServer();
            this.net = net;
            this.currentUser = currentUser;
            this.demoMode = demoMode;
            InitializeComponent();
            // The grid is bound to the server's device table; selectedRows depends on each row's
            // DataBoundItem being a DataRowView.
            grdDevices.DataSource = dataServer.GetAllEmergencyDevices();
        }

        /// <summary>
        /// Defaults to false, so tests are refused until the caller sets it.
        /// </summary>
        public bool OnNetAndAttached { get; set; }

        /// <summary>
        /// Filled only by Show on Floor, and read by the caller after the dialog returns Abort.
        /// </summary>
        public List<(string modulename, string funcname)> ToBeSelectedObjects { get; } = new List<(string modulename, string funcname)>();

        private void InitializeComponent()
        {
            this.grdDevices = new DataGridView();
            this.btnFunctional = new Button();
            this.btnDuration = new Button();
            this.btnHistory = new Button();
            this.btnShowOnFloor = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdDevices)).BeginInit();
            this.SuspendLayout();
            this.grdDevices.AllowUserToAddRows = false;
            this.grdDevices.AllowUserToDeleteRows = false;
            this.grdDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdDevices.Location = new Point(12, 12);
            this.grdDevices.Name = "grdDevices";
            this.grdDevices.ReadOnly = true;
            this.grdDevices.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdDevices.Size = new Size(660, 320);
            this.btnFunctional.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFunctional.Location = new Point(12, 340);
            this.btnFunctional.Name = "btnFunctional";
            this.btnFunctional.Size = new Size(100, 23);
            this.btnFunctional.Text = "Functional Test";
            this.btnFunctional.Click += new EventHandler(this.btnFunctional_Click);
            this.btnDuration.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDuration.Location = new Point(118, 340);
            this.btnDuration.Name = "btnDuration";
            this.btnDuration.Size = new Size(100, 23);
            this.btnDuration.Text = "Duration Test";
            this.btnDuration.Click += new EventHandler(this.btnDuration_Click);
            this.btnHistory.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHistory.Location = new Point(224, 340);
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new Size(100, 23);
            this.btnHistory.Text = "History";
            this.btnHistory.Click += new EventHandler(this.btnHistory_Click);
            this.btnShowOnFloor.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnShowOnFloor.Location = new Point(466, 340);
            this.btnShowOnFloor.Name = "btnShowOnFloor";
            this.btnShowOnFloor.Size = new Size(100, 23);
            this.btnShowOnFloor.Text = "Show on Floor";
            this.btnShowOnFloor.Click += new EventHandler(this.btnShowOnFloor_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(572, 340);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 23);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(684, 372);
            this.Controls.AddRange(new Control[] { this.grdDevices, this.btnFunctional, this.btnDuration, this.btnHistory, this.btnShowOnFloor, this.btnClose });
            this.Name = "EmergencyTest";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Emergency Test";
            ((System.ComponentModel.ISupportInitialize)(this.grdDevices)).EndInit();
            this.ResumeLayout(false);
        }

        private IEnumerable<DataRow> selectedRows()
        {
            return grdDevices.SelectedRows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row);
        }

        private void startTest(EMTestType testType)
        {
            if (!currentUser.HasAccessTo(AccessRights.Features.EmergencyLighting))
            {
                MessageBox.Show(this, "You do not have the rights to start emergency tests", "Emergency Test");
                return;
            }
            // Rights are checked before the network state, so a user without rights gets the
            // rights message even when offline.
            if (demoMode || !OnNetAndAttached)
            {
                MessageBox.Show(this, "The network is not attached; tests cannot be started", "Emergency Test");
                return;
            }
            // Each selected row starts its own test; with no selection nothing happens and no
            // message appears.
            foreach (DataRow row in selectedRows())
                EmTestClientHelper.StartSingleEMTest(net, dataServer, projectServer, testType, row.Field<string>("module"), row.Field<string>("device_name"));
        }

        private void btnFunctional_Click(object sender, EventArgs e)
        {
            startTest(EMTestType.FunctionalTest);
        }

        private void btnDuration_Click(object sender, EventArgs e)
        {
            startTest(EMTestType.DurationTest);
        }

        private void btnHistory_Click(object sender, EventArgs e)
        {
            // Only the first selected row is shown; with no selection the button has no effect.
            DataRow row = selectedRows().FirstOrDefault();
            if (row == null) return;
            using (frmEmHistory history = new frmEmHistory(dataServer, projectServer, row.Field<string>("module"), row.Field<string>("device_name")))
                history.ShowDialog(this);
        }

        private void btnShowOnFloor_Click(object sender, EventArgs e)
        {
            ToBeSelectedObjects.Clear();
            foreach (DataRow row in selectedRows())
            {
                ToBeSelectedObjects.Add((row.Field<string>("module"), row.Field<string>("device_name")));
                // A device with an associated lamp adds a second pair, so the list can hold two
                // entries per row.
                if (!row.IsNull("Associated_lamp_module"))
                    ToBeSelectedObjects.Add((row.Field<string>("Associated_lamp_module"), row.Field<string>("Associated_lamp_name")));
            }
            // Setting DialogResult closes the modal form, and Abort tells the caller to use
            // ToBeSelectedObjects.
            DialogResult = DialogResult.Abort;
        }
    }
}
