/*
 * Lists every application device from the network engine with a checkbox. Apply calls
 * SetFormatTypes once for each ticked device and then reports how many were ticked. Apply sets no
 * dialog result, so the form stays open for another run until Close or Escape dismisses it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAutoSetFormatTypes : Form
    {
        private readonly INetworkEngine net;
        private Label lblInfo;
        private CheckedListBox lstDevices;
        private Button btnApply;
        private Button btnClose;

        public frmAutoSetFormatTypes(INetworkEngine net)
        {
            this.net = net;
            InitializeComponent();
            lstDevices.Items.AddRange(net.GetAllAppDeviceNames().Cast<string>().ToArray());
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lstDevices = new CheckedListBox();
            this.btnApply = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(330, 20);
            this.lblInfo.Text = "Set the format types of the ticked devices from their templates:";
            this.lstDevices.CheckOnClick = true;
            this.lstDevices.Location = new Point(12, 32);
            this.lstDevices.Name = "lstDevices";
            this.lstDevices.Size = new Size(330, 220);
            this.btnApply.Location = new Point(186, 260);
            this.btnApply.Name = "btnApply";
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(267, 260);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(354, 295);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.lstDevices, this.btnApply, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoSetFormatTypes";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Set Format Types";
            this.ResumeLayout(false);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            foreach (string device in lstDevices.CheckedItems.Cast<string>())
                net.SetFormatTypes(device);
            MessageBox.Show(this, "Format types set on " + lstDevices.CheckedItems.Count + " device(s)", Text);
        }
    }
}
