/*
 * Modal window that lists each object passed to its constructor in a scrolling list box, under a
 * fixed warning about duplicate project databases, and closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class MessageDialog : Form
    {
        private Label lblMessage;
        private ListBox lstItems;
        private Button btnOK;

        public MessageDialog(IEnumerable items)
        {
            InitializeComponent();
            foreach (object item in items)
                lstItems.Items.Add(item);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.lstItems = new ListBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Size = new Size(400, 30);
            this.lblMessage.Text = "The following duplicates were found in the project databases. The client cannot start until they are removed.";
            this.lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstItems.HorizontalScrollbar = true;
            this.lstItems.Location = new Point(12, 42);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new Size(400, 200);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(337, 250);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(424, 282);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.lstItems, this.btnOK });
            this.Name = "MessageDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Duplicate databases";
            this.ResumeLayout(false);
        }
    }
}
