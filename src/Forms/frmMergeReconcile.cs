/*
 * Lists the stored merge alerts with a tickable Remove column and deletes the ticked ones from the
 * data server. loadAlerts rebuilds a local table each time. An alert whose device now exists in
 * the network and whose text starts with "Device " is pre-ticked and marked Resolved; every other
 * alert is Open. The Remove button commits the grid edit, deletes each ticked alert by its hidden
 * Id, then reloads.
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
    public class frmMergeReconcile : Form
    {
        private IDataServer dataServer;
        private INetworkEngine net;
        private DataTable alerts;
        private DataGridView grdAlerts;
        private Button btnRemove;
        private Button btnClose;

        public frmMergeReconcile(IDataServer dataServer, INetworkEngine net)
        {
            InitializeComponent();
            this.dataServer = dataServer;
            this.net = net;
            loadAlerts();
        }

        public static void Execute(IDataServer dataServer, INetworkEngine net)
        {
            using (var frm = new frmMergeReconcile(dataServer, net))
                frm.ShowDialog();
        }

        private void loadAlerts()
        {
            // Names are compared ignoring case, so an alert naming "lamp1" matches a network
            // device "LAMP1".
            var devices = new HashSet<string>(net.GetAllAppDeviceNames().Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
            alerts = new DataTable();
            alerts.Columns.Add("Remove", typeof(bool));
            alerts.Columns.Add("Id", typeof(int));
            alerts.Columns.Add("File", typeof(string));
            alerts.Columns.Add("Device", typeof(string));
            alerts.Columns.Add("Alert", typeof(string));
            alerts.Columns.Add("Status", typeof(string));
            foreach (var alert in MergeAlertList.GetAllMergeAlerts(dataServer))
            {
                // All three tests must pass; an alert with an empty device, or with text not
                // starting with "Device ", stays Open and unticked even if its device exists.
                bool resolved = !string.IsNullOrEmpty(alert.Device) && devices.Contains(alert.Device) && alert.Alert.StartsWith("Device ");
                alerts.Rows.Add(resolved, alert.Id, alert.MergeFile, alert.Device, alert.Alert, resolved ? "Resolved" : "Open");
            }
            grdAlerts.DataSource = alerts;
            // Id is kept in the table for deletion but hidden from the user.
            if (grdAlerts.Columns.Contains("Id")) grdAlerts.Columns["Id"].Visible = false;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // EndEdit pushes a checkbox still being edited into the table; without it the last
            // tick clicked would not count.
            grdAlerts.EndEdit();
            foreach (DataRow row in alerts.Rows.Cast<DataRow>().Where(r => (bool)r["Remove"]))
                dataServer.DeleteMergeAlert((int)row["Id"]);
            loadAlerts();
        }

        private void InitializeComponent()
        {
            this.grdAlerts = new DataGridView();
            this.btnRemove = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdAlerts)).BeginInit();
            this.SuspendLayout();
            // 
            // grdAlerts
            // 
            this.grdAlerts.AllowUserToAddRows = false;
            this.grdAlerts.AllowUserToDeleteRows = false;
            this.grdAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdAlerts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdAlerts.Location = new Point(12, 12);
            this.grdAlerts.Size = new Size(600, 320);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRemove.Location = new Point(12, 340);
            this.btnRemove.Size = new Size(140, 23);
            this.btnRemove.Text = "Remove ticked alerts";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(537, 340);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmMergeReconcile
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(624, 375);
            this.Controls.AddRange(new Control[] { this.grdAlerts, this.btnRemove, this.btnClose });
            this.Name = "frmMergeReconcile";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reconcile Merge Alerts";
            ((System.ComponentModel.ISupportInitialize)(this.grdAlerts)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
