/*
 * Read-only dialog that lists the emergency-test log rows the data server returns for one module
 * and function, with the module.function pair shown in the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmEmHistory : Form
    {
        private DataGridView grdHistory;
        private Button btnClose;

        public frmEmHistory(IDataServer dataServer, IProjectServer projectServer, string module, string funcName)
        {
            InitializeComponent();
            Text = "Emergency test history - " + module + "." + funcName;
            grdHistory.DataSource = dataServer.GetEmTestLogDetail(module, funcName);
        }

        private void InitializeComponent()
        {
            this.grdHistory = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdHistory)).BeginInit();
            this.SuspendLayout();
            this.grdHistory.AllowUserToAddRows = false;
            this.grdHistory.AllowUserToDeleteRows = false;
            this.grdHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdHistory.Location = new Point(12, 12);
            this.grdHistory.Name = "grdHistory";
            this.grdHistory.ReadOnly = true;
            this.grdHistory.Size = new Size(560, 300);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(497, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 352);
            this.Controls.AddRange(new Control[] { this.grdHistory, this.btnClose });
            this.Name = "frmEmHistory";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grdHistory)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
