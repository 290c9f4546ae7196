/*
 * Shows a count for each failure category from the project's data server and passes the chosen
 * category name to a callback supplied by the caller. Counts are read once in the constructor, so
 * the grid does not change while the dialog is open. The Show button and double-clicking a row
 * both go through showCurrent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmFailuresSummary : Form
    {
        private readonly Action<string> showFailures;
        private DataGridView grdSummary;
        private Button btnShow;
        private Button btnClose;

        public frmFailuresSummary(IProjectServer projectServer, Action<string> showFailures)
        {
            this.showFailures = showFailures;
            InitializeComponent();
            IDataServer dataServer = projectServer.GetDataServer();
            DataTable summary = new DataTable("Summary");
            summary.Columns.Add("type");
            summary.Columns.Add("count", typeof(int));
            // Each name is used both to query GetFailures and as the row's type value, which
            // showCurrent later hands to showFailures. The same string must therefore mean the
            // same category to both.
            foreach (string type in new[] { "LampFailures", "BallastFailures", "DeviceFailures", "LocalControlFailures", "LowBatteryAlerts", "TempAlerts" })
                summary.Rows.Add(type, dataServer.GetFailures(type).Rows.Count);
            grdSummary.DataSource = summary;
        }

        private void InitializeComponent()
        {
            this.grdSummary = new DataGridView();
            this.btnShow = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary)).BeginInit();
            this.SuspendLayout();
            this.grdSummary.AllowUserToAddRows = false;
            this.grdSummary.AllowUserToDeleteRows = false;
            this.grdSummary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdSummary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSummary.Location = new Point(12, 12);
            this.grdSummary.MultiSelect = false;
            this.grdSummary.Name = "grdSummary";
            this.grdSummary.ReadOnly = true;
            this.grdSummary.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdSummary.Size = new Size(360, 200);
            this.grdSummary.CellDoubleClick += new DataGridViewCellEventHandler(this.grdSummary_CellDoubleClick);
            this.btnShow.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnShow.Location = new Point(216, 220);
            this.btnShow.Name = "btnShow";
            this.btnShow.Text = "Show";
            this.btnShow.Click += new EventHandler(this.btnShow_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(297, 220);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 252);
            this.Controls.AddRange(new Control[] { this.grdSummary, this.btnShow, this.btnClose });
            this.Name = "frmFailuresSummary";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Failures Summary";
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary)).EndInit();
            this.ResumeLayout(false);
        }

        private void showCurrent()
        {
            // No current row means nothing is selected, and the callback is skipped.
            if (grdSummary.CurrentRow == null) return;
            // DataBoundItem is a DataRowView because the grid is bound to a DataTable, so the
            // category is read back from the underlying row.
            showFailures(((DataRowView)grdSummary.CurrentRow.DataBoundItem).Row.Field<string>("type"));
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            showCurrent();
        }

        private void grdSummary_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            showCurrent();
        }
    }
}
