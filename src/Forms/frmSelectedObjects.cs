/*
 * Dialog that lists the given selected objects with the first one preselected; OK, Enter or
 * double-clicking an item closes it with OK, after which Selected returns the chosen item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Graphics;

namespace Zalvanix.ZMC.Client
{
    public class frmSelectedObjects : Form
    {
        private Label lblInfo;
        private ListBox lstObjects;
        private Button btnOK;
        private Button btnCancel;

        public frmSelectedObjects(GraphicWindow graphicWindow, clsSelectedObjects objects)
        {
            InitializeComponent();
            Text = "Select the lamp - " + graphicWindow.FloorName;
            lstObjects.Items.AddRange(objects.ToArray());
            if (lstObjects.Items.Count > 0) lstObjects.SelectedIndex = 0;
        }

        public clsSelectedObject Selected
        {
            // Returns the list's current item cast back to its type, or null when the list is
            // empty.
            get { return (clsSelectedObject)lstObjects.SelectedItem; }
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lstObjects = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(300, 20);
            this.lblInfo.Text = "The sensor belongs to:";
            this.lstObjects.Location = new Point(12, 32);
            this.lstObjects.Name = "lstObjects";
            this.lstObjects.Size = new Size(300, 150);
            this.lstObjects.DoubleClick += new EventHandler(this.lstObjects_DoubleClick);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(156, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 225);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.lstObjects, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectedObjects";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void lstObjects_DoubleClick(object sender, EventArgs e)
        {
            if (Selected != null) DialogResult = DialogResult.OK;
        }
    }
}
