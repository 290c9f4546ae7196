/*
 * Edits four gateway settings stored as project key values. Each text box is loaded from its key,
 * or from its default when the stored value is null or empty, and OK writes all four back trimmed
 * once they pass validation. keys, defaults, captions and values are parallel arrays indexed
 * together, so they must keep the same length and order.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmBacnetGateway : Form
    {
        private static readonly string[] keys = { "BACnetDeviceInstance", "BACnetIPAddress", "BACnetPort", "BACnetNetworkNumber" };
        private static readonly string[] defaults = { "1", "0.0.0.0", "47808", "1" };
        private IDataServer dataServer;
        private INetworkEngine net;
        private IProjectServer projectServer;
        private string defaultDrive;
        private TextBox[] values;
        private Button btnOk;
        private Button btnCancel;

        public frmBacnetGateway(IDataServer dataServer, INetworkEngine net, IProjectServer projectServer, string defaultDrive)
        {
            // This has to run first because it creates the values array that the loop below fills.
            InitializeComponent();
            this.dataServer = dataServer;
            this.net = net;
            this.projectServer = projectServer;
            this.defaultDrive = defaultDrive;
            for (int i = 0; i < keys.Length; i++)
            {
                string value = projectServer.GetKeyValue(keys[i]);
                values[i].Text = string.IsNullOrEmpty(value) ? defaults[i] : value;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            uint instance, number;
            ushort port;
            IPAddress address;
            // The checks are: instance at most 4194302, a parseable IP address, a port that fits a
            // ushort (0–65535), and a network number at most 65534. For example, a port of 70000
            // fails the ushort parse.
            if (!uint.TryParse(values[0].Text, out instance) || instance > 4194302 || !IPAddress.TryParse(values[1].Text, out address)
                || !ushort.TryParse(values[2].Text, out port) || !uint.TryParse(values[3].Text, out number) || number > 65534)
            {
                MessageBox.Show("Please enter a device instance (0-4194302), an IP address, a UDP port and a network number (0-65534).", Text);
                // Resetting the result to None stops the button's preset OK from closing the form,
                // so the user can correct the fields.
                DialogResult = DialogResult.None;
                return;
            }
            for (int i = 0; i < keys.Length; i++)
                projectServer.SetKeyValue(keys[i], values[i].Text.Trim());
        }

        private void InitializeComponent()
        {
            string[] captions = { "Device instance:", "IP address:", "UDP port:", "Network number:" };
            this.values = new TextBox[keys.Length];
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            for (int i = 0; i < keys.Length; i++)
            {
                this.Controls.Add(new Label() { Location = new Point(12, 15 + i * 28), Size = new Size(100, 20), Text = captions[i] });
                this.values[i] = new TextBox() { Location = new Point(118, 12 + i * 28), Size = new Size(194, 20), Name = "txt" + keys[i] };
                this.Controls.Add(this.values[i]);
            }
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(156, 128);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 128);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmBacnetGateway
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 163);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBacnetGateway";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BACnet Gateway";
            this.ResumeLayout(false);
        }
    }
}
