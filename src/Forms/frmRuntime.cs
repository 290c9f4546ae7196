/*
 * Shows lamp run hours for one project from the data server's runtime table, keeping only the rows
 * whose module the status devices know. Find on Drawing passes the selected row's module and lamp
 * to the supplied handler, and is disabled when no handler is given.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmRuntime : Form
    {
        private readonly ZMCNetworkView.FindOnDrawingHandler findOnDrawing;
        private readonly DataTable lamps = new DataTable("Runtime");
        private DataGridView grdLamps;
        private Button btnFind;
        private Button btnClose;

        public frmRuntime(string defaultDrive, INetworkEngine net, IProjectServer projectServer, int projectID, StatusDevices statusDevices,
            DataSet lampMapping, ZMCNetworkView.FindOnDrawingHandler findOnDrawing, GraphicWindow graphicWindow)
        {
            this.findOnDrawing = findOnDrawing;
            InitializeComponent();
            btnFind.Enabled = findOnDrawing != null;
            lamps.Columns.Add("Module");
            lamps.Columns.Add("Lamp");
            lamps.Columns.Add("Run hours", typeof(int));
            foreach (DataRow row in projectServer.GetDataServer().GetRunTimeData(projectID).Rows)
            {
                string module = row.Field<string>("appdevice");
                // A runtime row whose module the statusDevices indexer returns null for gets no
                // grid row.
                if (statusDevices[module] != null)
                    lamps.Rows.Add(module, row.Field<string>("lonmarkobject"), row.Field<int>("currentruntime"));
            }
            grdLamps.DataSource = lamps;
        }

        private void InitializeComponent()
        {
            this.grdLamps = new DataGridView();
            this.btnFind = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdLamps)).BeginInit();
            this.SuspendLayout();
            this.grdLamps.AllowUserToAddRows = false;
            this.grdLamps.AllowUserToDeleteRows = false;
            this.grdLamps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdLamps.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdLamps.Location = new Point(12, 12);
            this.grdLamps.MultiSelect = false;
            this.grdLamps.Name = "grdLamps";
            this.grdLamps.ReadOnly = true;
            this.grdLamps.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdLamps.Size = new Size(460, 300);
            this.btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFind.Location = new Point(286, 320);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(105, 23);
            this.btnFind.Text = "Find on Drawing";
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(397, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(484, 352);
            this.Controls.AddRange(new Control[] { this.grdLamps, this.btnFind, this.btnClose });
            this.Name = "frmRuntime";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Lamp Run Hours";
            ((System.ComponentModel.ISupportInitialize)(this.grdLamps)).EndInit();
            this.ResumeLayout(false);
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // With no current row, e.g. when the table is empty, the click does nothing.
            if (grdLamps.CurrentRow == null) return;
            // The grid is bound to the lamps table, so each bound item is a DataRowView whose Row
            // has the Module and Lamp columns added in the constructor.
            DataRow row = ((DataRowView)grdLamps.CurrentRow.DataBoundItem).Row;
            findOnDrawing(row.Field<string>("Module"), row.Field<string>("Lamp"));
        }
    }
}
