/*
 * Shows a modal summary of a merge: one line counting the applied devices and bindings and the
 * alerts, above a read-only grid bound to the alert list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmMergeFileResult : Form
    {
        private Label lblSummary;
        private DataGridView grdAlerts;
        private Button btnClose;

        public frmMergeFileResult(List<MergeAlert> alerts, int processedCount)
        {
            InitializeComponent();
            // A negative processedCount drops the first part, e.g. (-1, 3 alerts) gives "3
            // alert(s)." while (12, 0 alerts) gives "12 devices and bindings applied. 0
            // alert(s).".
            lblSummary.Text = (processedCount >= 0 ? processedCount + " devices and bindings applied. " : "") + alerts.Count + " alert(s).";
            grdAlerts.DataSource = alerts;
        }

        public static void Execute(List<MergeAlert> alerts, int processedCount)
        {
            using (var frm = new frmMergeFileResult(alerts, processedCount))
                frm.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblSummary = new Label();
            this.grdAlerts = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdAlerts)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new Point(12, 9);
            this.lblSummary.Size = new Size(560, 20);
            // 
            // grdAlerts
            // 
            this.grdAlerts.AllowUserToAddRows = false;
            this.grdAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdAlerts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdAlerts.Location = new Point(12, 32);
            this.grdAlerts.ReadOnly = true;
            this.grdAlerts.Size = new Size(560, 300);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(497, 340);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmMergeFileResult
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 375);
            this.Controls.AddRange(new Control[] { this.lblSummary, this.grdAlerts, this.btnClose });
            this.Name = "frmMergeFileResult";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Merge Alerts";
            ((System.ComponentModel.ISupportInitialize)(this.grdAlerts)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
