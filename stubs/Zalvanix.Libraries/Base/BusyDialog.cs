// Stands in for the maker's Zalvanix.ZMC.Base.BusyDialog (small "busy" notice shown while a screen loads).
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    public class BusyDialog : Form
    {
        private Label lblBusy;

        public BusyDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblBusy = new Label();
            this.SuspendLayout();
            this.lblBusy.Dock = DockStyle.Fill;
            this.lblBusy.TextAlign = ContentAlignment.MiddleCenter;
            this.lblBusy.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.lblBusy.Text = "Loading, please wait...";
            this.lblBusy.Name = "lblBusy";
            this.ClientSize = new Size(260, 60);
            this.Controls.Add(this.lblBusy);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Busy";
            this.Name = "BusyDialog";
            this.Cursor = Cursors.WaitCursor;
            this.ResumeLayout(false);
        }
    }
}
