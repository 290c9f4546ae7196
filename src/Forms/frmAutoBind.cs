/*
 * Lets the user pick a hub device, then one of its function blocks, then one of that block's
 * variables, using three cascading drop-downs filled from the project's network engine. The user
 * also sets a port and the input kinds to bind. Picking a device refills the block list and
 * empties the variable list, and picking a block refills the variables. OK closes the dialog only
 * when a variable and at least one kind are chosen. The caller then reads AppDevice, GetPortRef
 * and the Do flags.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAutoBind : Form
    {
        private readonly INetworkEngine net;
        private Label lblDevice;
        private ComboBox cmbDevice;
        private Label lblFuncBlock;
        private ComboBox cmbFuncBlock;
        private Label lblNv;
        private ComboBox cmbNv;
        private Label lblPort;
        private NumericUpDown numPort;
        private CheckBox chkPhotocell;
        private CheckBox chkPD;
        private CheckBox chkSwitch;
        private Button btnOK;
        private Button btnCancel;

        public frmAutoBind(IProjectServer projectServer)
        {
            this.net = projectServer.GetNetworkEngine();
            InitializeComponent();
            cmbDevice.Items.AddRange(net.GetAllAppDeviceNames().Cast<string>().ToArray());
        }

        /// <summary>
        /// Builds a new Controller from the current selections each time it is read, passing an
        /// empty string and true as the last two arguments.
        /// </summary>
        public Controller AppDevice
        {
            get { return new Controller((string)cmbDevice.SelectedItem, (string)cmbFuncBlock.SelectedItem, (string)cmbNv.SelectedItem, "", true); }
        }

        public int GetPortRef
        {
            get { return (int)numPort.Value; }
        }

        public bool DoPhotocell
        {
            get { return chkPhotocell.Checked; }
        }

        public bool DoPD
        {
            get { return chkPD.Checked; }
        }

        public bool DoSwitch
        {
            get { return chkSwitch.Checked; }
        }

        private void InitializeComponent()
        {
            this.lblDevice = new Label();
            this.cmbDevice = new ComboBox();
            this.lblFuncBlock = new Label();
            this.cmbFuncBlock = new ComboBox();
            this.lblNv = new Label();
            this.cmbNv = new ComboBox();
            this.lblPort = new Label();
            this.numPort = new NumericUpDown();
            this.chkPhotocell = new CheckBox();
            this.chkPD = new CheckBox();
            this.chkSwitch = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            this.lblDevice.Location = new Point(12, 15);
            this.lblDevice.Size = new Size(90, 20);
            this.lblDevice.Text = "Hub device:";
            this.cmbDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDevice.Location = new Point(105, 12);
            this.cmbDevice.Name = "cmbDevice";
            this.cmbDevice.Size = new Size(200, 21);
            this.cmbDevice.SelectedIndexChanged += new EventHandler(this.cmbDevice_SelectedIndexChanged);
            this.lblFuncBlock.Location = new Point(12, 45);
            this.lblFuncBlock.Size = new Size(90, 20);
            this.lblFuncBlock.Text = "Function block:";
            this.cmbFuncBlock.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFuncBlock.Location = new Point(105, 42);
            this.cmbFuncBlock.Name = "cmbFuncBlock";
            this.cmbFuncBlock.Size = new Size(200, 21);
            this.cmbFuncBlock.SelectedIndexChanged += new EventHandler(this.cmbFuncBlock_SelectedIndexChanged);
            this.lblNv.Location = new Point(12, 75);
            this.lblNv.Size = new Size(90, 20);
            this.lblNv.Text = "Variable:";
            this.cmbNv.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNv.Location = new Point(105, 72);
            this.cmbNv.Name = "cmbNv";
            this.cmbNv.Size = new Size(200, 21);
            this.lblPort.Location = new Point(12, 105);
            this.lblPort.Size = new Size(90, 20);
            this.lblPort.Text = "Port:";
            this.numPort.Location = new Point(105, 102);
            this.numPort.Minimum = 1;
            this.numPort.Name = "numPort";
            this.numPort.Size = new Size(60, 20);
            this.numPort.Value = 1;
            this.chkPhotocell.Location = new Point(15, 135);
            this.chkPhotocell.Name = "chkPhotocell";
            this.chkPhotocell.Size = new Size(90, 20);
            this.chkPhotocell.Text = "Photocell";
            this.chkPD.Location = new Point(110, 135);
            this.chkPD.Name = "chkPD";
            this.chkPD.Size = new Size(90, 20);
            this.chkPD.Text = "PD";
            this.chkSwitch.Location = new Point(205, 135);
            this.chkSwitch.Name = "chkSwitch";
            this.chkSwitch.Size = new Size(90, 20);
            this.chkSwitch.Text = "Switch";
            this.btnOK.Location = new Point(149, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(230, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 205);
            this.Controls.AddRange(new Control[] { this.lblDevice, this.cmbDevice, this.lblFuncBlock, this.cmbFuncBlock, this.lblNv, this.cmbNv, this.lblPort, this.numPort, this.chkPhotocell, this.chkPD, this.chkSwitch, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoBind";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Bind";
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
        }

        private void cmbDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbFuncBlock.Items.Clear();
            cmbNv.Items.Clear();
            cmbFuncBlock.Items.AddRange(net.GetFuncBlocks((string)cmbDevice.SelectedItem).Cast<string>().ToArray());
        }

        private void cmbFuncBlock_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbNv.Items.Clear();
            cmbNv.Items.AddRange(net.GetNVs((string)cmbDevice.SelectedItem, (string)cmbFuncBlock.SelectedItem).Cast<string>().ToArray());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A chosen variable means a device and block were chosen too. Each list is filled only
            // after a pick in the list above it, and clearing a list resets its selection to null.
            if (cmbNv.SelectedItem == null || !(DoPhotocell || DoPD || DoSwitch))
            {
                MessageBox.Show(this, "Choose the hub device, function block and variable, and at least one input kind", Text);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
