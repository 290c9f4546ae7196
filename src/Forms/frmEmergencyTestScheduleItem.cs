/*
 * Edits one emergency test schedule entry held as a semicolon-separated detail string.
 * AddEditEmergencyDetail loads an existing string into the type list, start picker and repeat box,
 * then shows the dialog. On OK it rebuilds the string in the same format; on Cancel it returns
 * false and leaves detail untouched.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    // The detail string is "<EMTestType>;<yyyy-MM-dd HH:mm>;<repeat days>".
    public class frmEmergencyTestScheduleItem : Form
    {
        /// <summary>
        /// Serves both as the picker's display format and as the format for parsing and writing the
        /// string, so both sides agree. Invariant culture keeps the string independent of the
        /// user's locale.
        /// </summary>
        private const string dateFormat = "yyyy-MM-dd HH:mm";
        private Label lblType;
        private ComboBox cmbType;
        private Label lblStart;
        private DateTimePicker dtpStart;
        private Label lblRepeat;
        private NumericUpDown numRepeat;
        private Button btnOK;
        private Button btnCancel;

        public frmEmergencyTestScheduleItem()
        {
            InitializeComponent();
            cmbType.Items.AddRange(new object[] { EMTestType.FunctionalTest, EMTestType.DurationTest });
            cmbType.SelectedIndex = 0;
        }

        public static bool AddEditEmergencyDetail(IProjectServer projectServer, IDataServer dataServer, string defaultDrive, ref string detail)
        {
            using (frmEmergencyTestScheduleItem frm = new frmEmergencyTestScheduleItem())
            {
                string[] parts = (detail ?? "").Split(';');
                // A null, empty or differently shaped string keeps the defaults: the first test
                // type, the picker's initial time and a repeat of 0.
                if (parts.Length == 3)
                {
                    // A three-part string with bad contents throws here or below: an unknown type
                    // name, a date not in dateFormat, a non-integer repeat, or a repeat above
                    // 3650.
                    frm.cmbType.SelectedItem = (EMTestType)Enum.Parse(typeof(EMTestType), parts[0]);
                    frm.dtpStart.Value = DateTime.ParseExact(parts[1], dateFormat, CultureInfo.InvariantCulture);
                    frm.numRepeat.Value = int.Parse(parts[2]);
                }
                if (frm.ShowDialog() != DialogResult.OK) return false;
                // The enum prints as its name, so a duration test repeating every 365 days becomes
                // "DurationTest;<start>;365".
                detail = frm.cmbType.SelectedItem + ";" + frm.dtpStart.Value.ToString(dateFormat, CultureInfo.InvariantCulture) + ";" + frm.numRepeat.Value;
                return true;
            }
        }

        private void InitializeComponent()
        {
            this.lblType = new Label();
            this.cmbType = new ComboBox();
            this.lblStart = new Label();
            this.dtpStart = new DateTimePicker();
            this.lblRepeat = new Label();
            this.numRepeat = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numRepeat)).BeginInit();
            this.SuspendLayout();
            this.lblType.Location = new Point(12, 15);
            this.lblType.Size = new Size(100, 20);
            this.lblType.Text = "Test type:";
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Location = new Point(115, 12);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(170, 21);
            this.lblStart.Location = new Point(12, 45);
            this.lblStart.Size = new Size(100, 20);
            this.lblStart.Text = "Start:";
            this.dtpStart.CustomFormat = dateFormat;
            this.dtpStart.Format = DateTimePickerFormat.Custom;
            this.dtpStart.Location = new Point(115, 42);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new Size(170, 20);
            this.lblRepeat.Location = new Point(12, 75);
            this.lblRepeat.Size = new Size(100, 20);
            this.lblRepeat.Text = "Repeat (days):";
            this.numRepeat.Location = new Point(115, 72);
            this.numRepeat.Maximum = 3650;
            this.numRepeat.Name = "numRepeat";
            this.numRepeat.Size = new Size(70, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(129, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(210, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 140);
            this.Controls.AddRange(new Control[] { this.lblType, this.cmbType, this.lblStart, this.dtpStart, this.lblRepeat, this.numRepeat, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmergencyTestScheduleItem";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Emergency test schedule item";
            ((System.ComponentModel.ISupportInitialize)(this.numRepeat)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
