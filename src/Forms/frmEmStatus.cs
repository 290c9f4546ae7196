/*
 * Execute fills a read-only grid with the status rows the emergency-test controller returns for
 * one module sensor, shows it modally, and disposes it when it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmEmStatus : Form
    {
        private DataGridView grdStatus;
        private Button btnClose;

        public frmEmStatus()
        {
            InitializeComponent();
        }

        public static void Execute(IEMTestController controller, string module, byte sensorNumber)
        {
            using (frmEmStatus frm = new frmEmStatus())
            {
                // The title shows sensorNumber plus one, so sensor 0 is titled "sensor 1". Byte
                // plus int yields int, so 255 shows as 256 rather than wrapping.
                frm.Text = "Emergency status - " + module + " sensor " + (sensorNumber + 1);
                frm.grdStatus.DataSource = controller.GetModuleStatus(module, sensorNumber);
                frm.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            this.grdStatus = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatus)).BeginInit();
            this.SuspendLayout();
            this.grdStatus.AllowUserToAddRows = false;
            this.grdStatus.AllowUserToDeleteRows = false;
            this.grdStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdStatus.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdStatus.Location = new Point(12, 12);
            this.grdStatus.Name = "grdStatus";
            this.grdStatus.ReadOnly = true;
            this.grdStatus.Size = new Size(400, 200);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(337, 220);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(424, 252);
            this.Controls.AddRange(new Control[] { this.grdStatus, this.btnClose });
            this.Name = "frmEmStatus";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grdStatus)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
