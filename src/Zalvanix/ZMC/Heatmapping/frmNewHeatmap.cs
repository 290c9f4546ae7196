/*
 * Modal dialog that collects heatmap settings and returns them as a HeatmapParams. The three
 * static lists fill the combo boxes in order, and the chosen index reads the value back from the
 * same list, so list order and combo order must stay aligned. Execute shows the dialog and hands
 * back the parameters only when OK passed validation; Cancel or closing the window yields null and
 * false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Heatmapping
{
    public class frmNewHeatmap : Form
    {
        private static readonly List<KeyValuePair<string, TimeSpan>> ranges = new List<KeyValuePair<string, TimeSpan>>
        {
            new KeyValuePair<string, TimeSpan>("1 hour", TimeSpan.FromHours(1)),
            new KeyValuePair<string, TimeSpan>("8 hours", TimeSpan.FromHours(8)),
            new KeyValuePair<string, TimeSpan>("1 day", TimeSpan.FromDays(1)),
            new KeyValuePair<string, TimeSpan>("1 week", TimeSpan.FromDays(7))
        };

        private static readonly List<KeyValuePair<string, TimeSpan>> periods = new List<KeyValuePair<string, TimeSpan>>
        {
            new KeyValuePair<string, TimeSpan>("5 minutes", TimeSpan.FromMinutes(5)),
            new KeyValuePair<string, TimeSpan>("15 minutes", TimeSpan.FromMinutes(15)),
            new KeyValuePair<string, TimeSpan>("1 hour", TimeSpan.FromHours(1)),
            new KeyValuePair<string, TimeSpan>("1 day", TimeSpan.FromDays(1))
        };

        private static readonly List<KeyValuePair<string, HeatmapSubject>> subjects = new List<KeyValuePair<string, HeatmapSubject>>
        {
            new KeyValuePair<string, HeatmapSubject>("Occupancy (% of time)", HeatmapSubject.ValueSubject),
            new KeyValuePair<string, HeatmapSubject>("Occupancy count", HeatmapSubject.CountSubject),
            new KeyValuePair<string, HeatmapSubject>("Dwell time", HeatmapSubject.DwellSubject)
        };

        private Label lblSubject;
        private ComboBox cmbSubject;
        private Label lblStart;
        private DateTimePicker dtpStart;
        private Label lblRange;
        private ComboBox cmbRange;
        private CheckBox chkAnimated;
        private Label lblPeriod;
        private ComboBox cmbPeriod;
        private Button btnOk;
        private Button btnCancel;

        public frmNewHeatmap()
        {
            InitializeComponent();
            cmbSubject.Items.AddRange(subjects.Select(s => s.Key).ToArray());
            cmbRange.Items.AddRange(ranges.Select(s => s.Key).ToArray());
            cmbPeriod.Items.AddRange(periods.Select(s => s.Key).ToArray());
            cmbSubject.SelectedIndex = 0;
            // Defaults are the first subject, a 1-day range and a 1-hour period, with the start at
            // midnight yesterday.
            cmbRange.SelectedIndex = 2;
            cmbPeriod.SelectedIndex = 2;
            dtpStart.Value = DateTime.Today.AddDays(-1);
            // The checkbox starts unchecked and nothing has raised CheckedChanged yet, so this
            // call disables the period box to match.
            chkAnimated_CheckedChanged(this, EventArgs.Empty);
        }

        public HeatmapParams HeatmapParams { get; private set; }

        public static bool Execute(out HeatmapParams heatmapParams)
        {
            using (var frm = new frmNewHeatmap())
            {
                // HeatmapParams is set only in the OK handler, so any other way of closing returns
                // null.
                heatmapParams = frm.ShowDialog() == DialogResult.OK ? frm.HeatmapParams : null;
                return heatmapParams != null;
            }
        }

        private void chkAnimated_CheckedChanged(object sender, EventArgs e)
        {
            cmbPeriod.Enabled = chkAnimated.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            TimeSpan range = ranges[cmbRange.SelectedIndex].Value;
            TimeSpan period = periods[cmbPeriod.SelectedIndex].Value;
            // Animated maps need the period strictly shorter than the range: a 1-day period
            // against a 1-day range is refused, while 1 hour against 1 day passes.
            if (chkAnimated.Checked && period >= range)
            {
                MessageBox.Show("The frame period must be shorter than the time range", "Heatmap");
                // Returning without setting DialogResult keeps the dialog open for correction.
                return;
            }
            if (dtpStart.Value > DateTime.Now)
            {
                MessageBox.Show("The start time must be in the past", "Heatmap");
                return;
            }

            // Without animation, FramePeriod is the range itself, giving a single frame, and the
            // period combo's value is ignored.
            HeatmapParams = new HeatmapParams
            {
                Subject = subjects[cmbSubject.SelectedIndex].Value,
                StartTime = dtpStart.Value,
                Duration = range,
                FramePeriod = chkAnimated.Checked ? period : range,
                Animated = chkAnimated.Checked
            };
            // Setting DialogResult closes the modal dialog; the OK button has no DialogResult of
            // its own, which is what lets the validation returns above keep it open.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblSubject = new Label();
            this.cmbSubject = new ComboBox();
            this.lblStart = new Label();
            this.dtpStart = new DateTimePicker();
            this.lblRange = new Label();
            this.cmbRange = new ComboBox();
            this.chkAnimated = new CheckBox();
            this.lblPeriod = new Label();
            this.cmbPeriod = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new Point(12, 15);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Text = "Show";
            // 
            // cmbSubject
            // 
            this.cmbSubject.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSubject.Location = new Point(110, 12);
            this.cmbSubject.Name = "cmbSubject";
            this.cmbSubject.Size = new Size(200, 21);
            this.cmbSubject.TabIndex = 0;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new Point(12, 44);
            this.lblStart.Name = "lblStart";
            this.lblStart.Text = "Start";
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtpStart.Format = DateTimePickerFormat.Custom;
            this.dtpStart.Location = new Point(110, 40);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new Size(200, 20);
            this.dtpStart.TabIndex = 1;
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new Point(12, 72);
            this.lblRange.Name = "lblRange";
            this.lblRange.Text = "Time range";
            // 
            // cmbRange
            // 
            this.cmbRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRange.Location = new Point(110, 68);
            this.cmbRange.Name = "cmbRange";
            this.cmbRange.Size = new Size(200, 21);
            this.cmbRange.TabIndex = 2;
            // 
            // chkAnimated
            // 
            this.chkAnimated.AutoSize = true;
            this.chkAnimated.Location = new Point(110, 96);
            this.chkAnimated.Name = "chkAnimated";
            this.chkAnimated.TabIndex = 3;
            this.chkAnimated.Text = "Animate over the range";
            this.chkAnimated.CheckedChanged += new EventHandler(this.chkAnimated_CheckedChanged);
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new Point(12, 124);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Text = "Frame period";
            // 
            // cmbPeriod
            // 
            this.cmbPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPeriod.Location = new Point(110, 120);
            this.cmbPeriod.Name = "cmbPeriod";
            this.cmbPeriod.Size = new Size(200, 21);
            this.cmbPeriod.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(154, 156);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(235, 156);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // frmNewHeatmap
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 191);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.cmbSubject);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.cmbRange);
            this.Controls.Add(this.chkAnimated);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.cmbPeriod);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewHeatmap";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Heatmap";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
