/*
 * Shows yearly energy-usage line charts for each summary alarm zone. Execute loads
 * EnergyDashboardArgs behind a wait form and returns quietly if none came back. The constructor
 * fills the zone list with an "All" entry of Id 0 plus each distinct zone from the args. Choosing
 * a zone redraws the chart from that zone's runtime periodicals, one line per year with months
 * along the X axis.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Runtime_Dashboard;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmEnergyGraphDashboard : Form
    {
        private EnergyDashboardArgs args;
        private Label lblZone;
        private ComboBox cmbZone;
        private Chart chart;
        private Button btnClose;

        public frmEnergyGraphDashboard(EnergyDashboardArgs args)
        {
            InitializeComponent();
            // args must be set before SelectedIndex is assigned below, because that assignment
            // runs cmbZone_SelectedIndexChanged, which reads args.
            this.args = args;
            cmbZone.Items.Add(new Zone { Id = 0, Name = "All" });
            // Distinct compares the anonymous objects by both Id and Name. Repeated rows with the
            // same pair add one entry, but the same Id under a different name appears twice.
            foreach (var zone in args.DtSummaryAlarmZones.Rows.Cast<DataRow>()
                .Select(r => new { Id = Convert.ToInt32(r["SAZ_Id"]), Name = r["Name"].ToString() }).Distinct())
                cmbZone.Items.Add(new Zone { Id = zone.Id, Name = zone.Name });
            cmbZone.DisplayMember = "Name";
            // Selecting index 0 raises SelectedIndexChanged, so the "All" chart is drawn before
            // the form is first shown.
            cmbZone.SelectedIndex = 0;
        }

        public static void Execute(IDataServer dataServer, IProjectServer projectServer)
        {
            EnergyDashboardArgs args = null;
            WaitForm.WaitFor("Please wait ...", () => args = EnergyDashboardArgs.FromServer(projectServer, dataServer));
            if (args == null) return;
            using (var frm = new frmEnergyGraphDashboard(args))
                frm.ShowDialog();
        }

        private void cmbZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            var zone = cmbZone.SelectedItem as Zone;
            if (zone == null) return;
            // Maps each period id to its start date for ToEnergyReports. A duplicate
            // runtimeperiodical_id makes ToDictionary throw.
            var periods = args.DtRuntimePeriods.AsEnumerable().ToDictionary(p => p.Field<int>("runtimeperiodical_id"), p => p.Field<DateTime>("startdate"));
            chart.Series.Clear();
            foreach (var report in args.GetRuntimePeriodical(zone.Id).ToEnergyReports(periods))
            {
                // Each series is named by its year, so the legend shows one entry per year.
                var series = new Series(report.Year.ToString()) { ChartType = SeriesChartType.Line, BorderWidth = 3 };
                foreach (var usage in report.EnergyUsages)
                    series.Points.AddXY(usage.Month, usage.KWh);
                chart.Series.Add(series);
            }
            // An empty series list means the zone had no reports, and the title says so instead of
            // showing blank axes.
            chart.Titles[0].Text = chart.Series.Count == 0 ? "No energy data for " + zone.Name : "Energy usage (kWh) - " + zone.Name;
        }

        private void InitializeComponent()
        {
            this.lblZone = new Label();
            this.cmbZone = new ComboBox();
            this.chart = new Chart();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // lblZone
            // 
            this.lblZone.Location = new Point(12, 15);
            this.lblZone.Size = new Size(40, 20);
            this.lblZone.Text = "Zone:";
            // 
            // cmbZone
            // 
            this.cmbZone.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbZone.Location = new Point(58, 12);
            this.cmbZone.Size = new Size(220, 21);
            this.cmbZone.SelectedIndexChanged += new EventHandler(this.cmbZone_SelectedIndexChanged);
            // 
            // chart
            // 
            this.chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chart.ChartAreas.Add(new ChartArea("Energy"));
            this.chart.ChartAreas[0].AxisX.Title = "Month";
            this.chart.ChartAreas[0].AxisX.Interval = 1;
            this.chart.ChartAreas[0].AxisY.Title = "kWh";
            this.chart.Legends.Add(new Legend("Years"));
            this.chart.Location = new Point(12, 40);
            this.chart.Size = new Size(760, 420);
            this.chart.Titles.Add(new Title());
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(697, 468);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmEnergyGraphDashboard
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(784, 503);
            this.Controls.AddRange(new Control[] { this.lblZone, this.cmbZone, this.chart, this.btnClose });
            this.Name = "frmEnergyGraphDashboard";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Energy Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
