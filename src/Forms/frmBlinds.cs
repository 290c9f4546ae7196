/*
 * Chooses a 0–100 percent position using a track bar and a numeric box kept in step through their
 * ValueChanged handlers. Value reads the numeric box and clamps any written value into range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmBlinds : Form
    {
        private Label lblLevel;
        private TrackBar trkLevel;
        private NumericUpDown numLevel;
        private Button btnOK;
        private Button btnCancel;

        public frmBlinds()
        {
            InitializeComponent();
        }

        public int Value
        {
            get { return (int)numLevel.Value; }
            set { numLevel.Value = Math.Max(0, Math.Min(100, value)); }
        }


        private void InitializeComponent()
        {
            this.lblLevel = new Label();
            this.trkLevel = new TrackBar();
            this.numLevel = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).BeginInit();
            this.SuspendLayout();
            this.lblLevel.Location = new Point(12, 15);
            this.lblLevel.Size = new Size(60, 20);
            this.lblLevel.Text = "Position (%):";
            this.trkLevel.Location = new Point(75, 10);
            this.trkLevel.Maximum = 100;
            this.trkLevel.Name = "trkLevel";
            this.trkLevel.Size = new Size(200, 45);
            this.trkLevel.TickFrequency = 10;
            this.trkLevel.ValueChanged += new EventHandler(this.trkLevel_ValueChanged);
            this.numLevel.Location = new Point(280, 12);
            this.numLevel.Name = "numLevel";
            this.numLevel.Size = new Size(55, 20);
            this.numLevel.ValueChanged += new EventHandler(this.numLevel_ValueChanged);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(179, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(260, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(350, 95);
            this.Controls.AddRange(new Control[] { this.lblLevel, this.trkLevel, this.numLevel, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBlinds";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Blind Control";
            ((System.ComponentModel.ISupportInitialize)(this.trkLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each handler sets the other control. The echo stops because setting a control to the
        /// value it already holds raises no further change event.
        /// </summary>
        private void trkLevel_ValueChanged(object sender, EventArgs e)
        {
            numLevel.Value = trkLevel.Value;
        }

        private void numLevel_ValueChanged(object sender, EventArgs e)
        {
            trkLevel.Value = (int)numLevel.Value;
        }
    }
}
