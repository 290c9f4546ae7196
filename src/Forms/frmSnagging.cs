/*
 * Grid dialog that shows the snag table from the data server, either the whole list or only one
 * device's rows, and saves edits through the same server before reloading the table.
 */
using System.Data;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmSnagging : frmGridDialog
    {
        private IDataServer dataServer;
        private IProjectServer projectServer;
        private INetworkEngine net;
        private string device;
        private DataTable snags;

        public frmSnagging(IDataServer dataServer, IProjectServer projectServer, INetworkEngine net, string device)
        {
            this.dataServer = dataServer;
            this.projectServer = projectServer;
            this.net = net;
            this.device = device;
            Text = "Snagging";
            lblInfo.Text = device == null ? "Snag list for " + projectServer.GetProjectName() : "Snags for " + device;
            SetEditable(true);
            load();
        }

        private void load()
        {
            snags = dataServer.GetSnags();
            // For a device, new rows default to that device and the view filters to it; single
            // quotes are doubled so a name like A'1 stays a valid filter literal.
            if (device != null && snags.Columns.Contains("device"))
            {
                snags.Columns["device"].DefaultValue = device;
                grid.DataSource = new DataView(snags) { RowFilter = "device = '" + device.Replace("'", "''") + "'" };
            }
            else grid.DataSource = snags;
        }

        protected override void SaveData()
        {
            dataServer.SaveSnags(snags);
            load();
        }
    }
}
