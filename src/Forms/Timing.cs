/*
 * Form for editing the timing schedule in a grid. The table is fetched once in the constructor and
 * bound to the grid. Save commits the open cell edit, drops blank rows, sends the same table back
 * and then accepts its changes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class Timing : Form
    {
        private readonly IDataServer dataServer;
        private DataTable schedule;
        private DataGridView grdSchedule;
        private Button btnSave;
        private Button btnClose;

        public Timing(IProjectServer projectServer, INetworkEngine net, IDataServer dataServer, string defaultDrive)
        {
            this.dataServer = dataServer;
            InitializeComponent();
            schedule = dataServer.GetTimingSchedule();
            grdSchedule.DataSource = schedule;
            // Mono's grid throws sizing the columns it binds when the handle is made, so size them once shown.
            Shown += (s, e) => grdSchedule.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        private void InitializeComponent()
        {
            this.grdSchedule = new frmGridDialog.Grid();
            this.btnSave = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdSchedule)).BeginInit();
            this.SuspendLayout();
            this.grdSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdSchedule.Location = new Point(12, 12);
            this.grdSchedule.Name = "grdSchedule";
            this.grdSchedule.Size = new Size(600, 320);
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(456, 340);
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(537, 340);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(624, 372);
            this.Controls.AddRange(new Control[] { this.grdSchedule, this.btnSave, this.btnClose });
            this.Name = "Timing";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Timing Schedule";
            ((System.ComponentModel.ISupportInitialize)(this.grdSchedule)).EndInit();
            this.ResumeLayout(false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its value is in the table before the table is sent.
            grdSchedule.EndEdit();
            ((frmGridDialog.Grid)grdSchedule).DropBlankRows();
            dataServer.SetTimingSchedule(schedule);
            // Resets every row to unchanged once the table has been sent, so later edits start
            // from the saved state.
            schedule.AcceptChanges();
        }
    }
}
