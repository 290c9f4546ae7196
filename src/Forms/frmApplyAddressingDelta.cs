/*
 * Loads an addressing-changes table from an XML file the user picks and shows it in a grid dialog
 * for review. Pressing Apply sends the whole table to the data server in one UpdateAddressing
 * call, reports the row count and closes with OK. Execute is the entry point and returns quietly
 * if the file dialog is cancelled.
 */
using System.Data;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmApplyAddressingDelta : frmGridDialog
    {
        private IDataServer dataServer;
        private DataTable delta;

        public frmApplyAddressingDelta(IDataServer dataServer, DataTable delta, string file)
        {
            this.dataServer = dataServer;
            this.delta = delta;
            Text = "Apply Addressing Changes File";
            lblInfo.Text = delta.Rows.Count + " rows in " + file;
            grid.DataSource = delta;
            btnSave.Text = "Apply";
            btnSave.Visible = true;
        }

        public static void Execute(IDataServer dataServer, IProjectServer projectServer)
        {
            var delta = new DataTable();
            string file;
            using (var dlg = new OpenFileDialog() { Filter = "Addressing files (*.xml)|*.xml|All files (*.*)|*.*", Title = "Select Addressing Changes File" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                file = dlg.FileName;
            }
            // A file that ReadXml cannot parse throws from here, before the form is created.
            delta.ReadXml(file);
            using (var frm = new frmApplyAddressingDelta(dataServer, delta, file))
                frm.ShowDialog();
        }

        protected override void SaveData()
        {
            dataServer.UpdateAddressing(delta);
            MessageBox.Show(delta.Rows.Count + " addressing rows applied.", Text);
            DialogResult = DialogResult.OK;
        }
    }
}
