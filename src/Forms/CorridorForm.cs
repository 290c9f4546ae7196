/*
 * Shows the controller and lamp network variables of one corridor bind and, when confirmed, binds
 * them through the network engine. The lists are filled once in the constructor from the bind
 * structure.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class CorridorForm : Form
    {
        private readonly INetworkEngine net;
        private readonly BindStructure corridorBind;
        private Label lblHub;
        private ListBox lstLamps;
        private Button btnBind;
        private Button btnClose;

        public CorridorForm(INetworkEngine net, BindStructure corridorBind, GraphicWindow graphicWindow)
        {
            this.net = net;
            this.corridorBind = corridorBind;
            InitializeComponent();
            Text = "Corridor Control - " + graphicWindow.FloorName;
            lblHub.Text = "Controller: " + string.Join(", ", corridorBind.HubNvs.Cast<NetworkVariable>().Select(nv => nv.FullName));
            lstLamps.Items.AddRange(corridorBind.TargetNvs.Cast<NetworkVariable>().Select(nv => nv.FullName).ToArray());
        }

        private void InitializeComponent()
        {
            this.lblHub = new Label();
            this.lstLamps = new ListBox();
            this.btnBind = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblHub.Location = new Point(12, 9);
            this.lblHub.Size = new Size(330, 20);
            this.lstLamps.Location = new Point(12, 32);
            this.lstLamps.Name = "lstLamps";
            this.lstLamps.Size = new Size(330, 180);
            this.btnBind.Location = new Point(161, 220);
            this.btnBind.Name = "btnBind";
            this.btnBind.Size = new Size(100, 23);
            this.btnBind.Text = "Enable Corridor";
            this.btnBind.Click += new EventHandler(this.btnBind_Click);
            this.btnClose.Location = new Point(267, 220);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(354, 255);
            this.Controls.AddRange(new Control[] { this.lblHub, this.lstLamps, this.btnBind, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorridorForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void btnBind_Click(object sender, EventArgs e)
        {
            // The bind type is set on the shared structure before Bind is called, and the form
            // closes after the message.
            corridorBind.BindType = "CORRIDOR";
            net.Bind(corridorBind);
            MessageBox.Show(this, "The lamps are bound to the corridor controller", Text);
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
