/*
 * Shows a modal dialog that sets the dimming level and colour temperature of a group of lamps, but
 * only when every lamp in the group exposes a matching colour-temperature variable.
 * ProcessIfApplicable looks up that variable for each lamp. It returns false without showing the
 * dialog if the group is empty or any lamp has no such variable. Otherwise it writes the chosen
 * values to every lamp after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    // Used when every selected lamp has a colour-temperature variable (name containing "ColourTemp" or "CCT").
    public class frmDimmingAndCCT : Form
    {
        private Label lblLevel;
        private NumericUpDown numLevel;
        private Label lblCCT;
        private NumericUpDown numCCT;
        private Button btnOK;
        private Button btnCancel;

        public frmDimmingAndCCT()
        {
            InitializeComponent();
        }

        public static bool ProcessIfApplicable(IWin32Window owner, IEnumerable<(string modulename, string funcname)> objects, INetworkEngine net)
        {
            // For each lamp, the first matching variable name is kept, or null when none matches.
            // ToList forces this lookup to run once, before the check below.
            var lamps = objects.Select(o => (o.modulename, o.funcname, cctNv: net.GetNVs(o.modulename, o.funcname).Cast<string>()
                .FirstOrDefault(nv => nv.IndexOf("ColourTemp", StringComparison.OrdinalIgnoreCase) >= 0 || nv.IndexOf("CCT", StringComparison.OrdinalIgnoreCase) >= 0))).ToList();
            if (lamps.Count == 0 || lamps.Any(l => l.cctNv == null)) return false;

            using (frmDimmingAndCCT frm = new frmDimmingAndCCT())
            {
                // Cancel still returns true: the group was applicable, and the caller is told it
                // was handled even though nothing was written.
                if (frm.ShowDialog(owner) != DialogResult.OK) return true;
                // The level text is built from the box value, so 75 gives "75.0 1" and 0 gives
                // "0.0 0".
                string level = frm.numLevel.Value > 0 ? frm.numLevel.Value + ".0 1" : "0.0 0";
                foreach (var lamp in lamps)
                {
                    net.SetNetworkVariable(lamp.modulename, lamp.funcname, "", level);
                    net.SetNetworkVariable(lamp.modulename, lamp.funcname, lamp.cctNv, frm.numCCT.Value.ToString());
                }
            }
            return true;
        }

        private void InitializeComponent()
        {
            this.lblLevel = new Label();
            this.numLevel = new NumericUpDown();
            this.lblCCT = new Label();
            this.numCCT = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCCT)).BeginInit();
            this.SuspendLayout();
            this.lblLevel.Location = new Point(12, 15);
            this.lblLevel.Size = new Size(130, 20);
            this.lblLevel.Text = "Level (%):";
            this.numLevel.Location = new Point(145, 12);
            this.numLevel.Name = "numLevel";
            this.numLevel.Size = new Size(70, 20);
            this.numLevel.Value = 100;
            this.lblCCT.Location = new Point(12, 45);
            this.lblCCT.Size = new Size(130, 20);
            this.lblCCT.Text = "Colour temperature (K):";
            this.numCCT.Increment = 100;
            this.numCCT.Location = new Point(145, 42);
            this.numCCT.Maximum = 6500;
            this.numCCT.Minimum = 2700;
            this.numCCT.Name = "numCCT";
            this.numCCT.Size = new Size(70, 20);
            this.numCCT.Value = 4000;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(69, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(150, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 110);
            this.Controls.AddRange(new Control[] { this.lblLevel, this.numLevel, this.lblCCT, this.numCCT, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDimmingAndCCT";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dimming and colour temperature";
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCCT)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
