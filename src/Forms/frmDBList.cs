/*
 * Lets the user tick databases from a list of name/flag pairs, where each flag sets the initial
 * tick. ItemsSelected returns only the ticked names, each paired with true, so unticked entries
 * are left out rather than returned as false.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmDBList : Form
    {
        private CheckedListBox lstDatabases;
        private Button btnOk;
        private Button btnCancel;

        public frmDBList(List<(string, bool)> databases)
        {
            InitializeComponent();
            foreach (var database in databases)
                lstDatabases.Items.Add(database.Item1, database.Item2);
        }

        public List<(string, bool)> ItemsSelected => lstDatabases.CheckedItems.Cast<string>().Select(name => (name, true)).ToList();

        private void InitializeComponent()
        {
            this.lstDatabases = new CheckedListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lstDatabases
            // 
            this.lstDatabases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstDatabases.CheckOnClick = true;
            this.lstDatabases.Location = new Point(12, 12);
            this.lstDatabases.Size = new Size(300, 220);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(156, 240);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 240);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmDBList
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 275);
            this.Controls.AddRange(new Control[] { this.lstDatabases, this.btnOk, this.btnCancel });
            this.Name = "frmDBList";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Databases";
            this.ResumeLayout(false);
        }
    }
}
