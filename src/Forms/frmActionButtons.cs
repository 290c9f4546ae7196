/*
 * Builds one button for each row of the project's action-button table. Clicking a button writes
 * that row's value to the device, object and network variable the row names, through the network
 * engine. With no user logged in, every button is created disabled and the label says so.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmActionButtons : Form
    {
        private readonly INetworkEngine net;
        private Label lblInfo;
        private FlowLayoutPanel pnlButtons;
        private Button btnClose;

        public frmActionButtons(IProjectServer projectServer, INetworkEngine net, string defaultDrive, bool userLoggedIn)
        {
            this.net = net;
            InitializeComponent();
            lblInfo.Text = userLoggedIn ? "Click a button to send its action." : "Log in to use the action buttons.";
            foreach (DataRow row in projectServer.GetDataServer().GetActionButtons().Rows)
            {
                // The DataRow is kept in Tag so the click handler can read the target columns
                // without any lookup.
                Button button = new Button { Text = row.Field<string>("name"), Tag = row, Size = new Size(120, 40), Enabled = userLoggedIn };
                button.Click += new EventHandler(this.actionButton_Click);
                pnlButtons.Controls.Add(button);
            }
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(400, 20);
            this.pnlButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlButtons.AutoScroll = true;
            this.pnlButtons.BorderStyle = BorderStyle.FixedSingle;
            this.pnlButtons.Location = new Point(12, 32);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(400, 220);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(337, 260);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(424, 292);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.pnlButtons, this.btnClose });
            this.Name = "frmActionButtons";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Action Buttons";
            this.ResumeLayout(false);
        }

        private void actionButton_Click(object sender, EventArgs e)
        {
            // The sender is always a button made in the constructor, so both casts hold.
            DataRow row = (DataRow)((Button)sender).Tag;
            net.SetNetworkVariable(row.Field<string>("appdevice"), row.Field<string>("lonmarkobject"), row.Field<string>("networkvariable"), row.Field<string>("value"));
        }
    }
}
