/*
 * Lets the user tick application modules and pick a start date, then asks the data server to
 * initialise LED compensation for each ticked module from that date. The module list is filled
 * once in the constructor from the network engine's device names, ordered with
 * LogicalStringComparer. Execute shows the form modally and disposes it afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmInitLEDCompensation : Form
    {
        private IDataServer dataServer;
        private INetworkEngine net;
        private IProjectServer projectServer;
        private Label lblStart;
        private DateTimePicker dtpStart;
        private CheckedListBox lstModules;
        private Button btnOk;
        private Button btnCancel;

        public frmInitLEDCompensation(IDataServer dataServer, INetworkEngine net, IProjectServer projectServer)
        {
            InitializeComponent();
            this.dataServer = dataServer;
            this.net = net;
            this.projectServer = projectServer;
            foreach (string device in net.GetAllAppDeviceNames().Cast<string>().OrderBy(d => d, new LogicalStringComparer()))
                lstModules.Items.Add(device);
        }

        public static void Execute(IDataServer dataServer, INetworkEngine net, IProjectServer projectServer)
        {
            using (var frm = new frmInitLEDCompensation(dataServer, net, projectServer))
                frm.ShowDialog();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lstModules.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please select at least one module.", Text);
                // Setting DialogResult back to None cancels the close that the OK button's
                // DialogResult would otherwise cause, so the form stays open for the user to tick
                // a module.
                DialogResult = DialogResult.None;
                return;
            }
            // Every ticked module gets one call with the same picked start value; if a call
            // throws, the loop stops and the later modules get no call.
            foreach (string module in lstModules.CheckedItems)
                dataServer.InitialiseLEDCompensation(module, dtpStart.Value);
            MessageBox.Show("LED compensation initialised for " + lstModules.CheckedItems.Count + " module(s).", Text);
        }

        private void InitializeComponent()
        {
            this.lblStart = new Label();
            this.dtpStart = new DateTimePicker();
            this.lstModules = new CheckedListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblStart
            // 
            this.lblStart.Location = new Point(12, 15);
            this.lblStart.Size = new Size(110, 20);
            this.lblStart.Text = "Compensation start:";
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new Point(128, 12);
            this.dtpStart.Size = new Size(184, 20);
            // 
            // lstModules
            // 
            this.lstModules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstModules.CheckOnClick = true;
            this.lstModules.Location = new Point(12, 40);
            this.lstModules.Size = new Size(300, 260);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(156, 310);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "Initialise";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 310);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmInitLEDCompensation
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 345);
            this.Controls.AddRange(new Control[] { this.lblStart, this.dtpStart, this.lstModules, this.btnOk, this.btnCancel });
            this.Name = "frmInitLEDCompensation";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Initialise LED Compensation";
            this.ResumeLayout(false);
        }
    }
}
