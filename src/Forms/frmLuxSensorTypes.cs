/*
 * Edits the lux conversion types in the shared grid dialog. The constructor loads and binds the
 * table and turns editing on. SaveData, which the dialog's Save button calls, sends the table to
 * the data server and binds a freshly loaded copy.
 */
using System.Data;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmLuxSensorTypes : frmGridDialog
    {
        private IDataServer dataServer;
        private IProjectServer projectServer;
        private DataTable types;

        public frmLuxSensorTypes(IDataServer dataServer, IProjectServer projectServer)
        {
            this.dataServer = dataServer;
            this.projectServer = projectServer;
            Text = "Lux Conversion Types";
            lblInfo.Text = "Lux = sensor value x factor + offset";
            types = dataServer.GetLuxSensorTypes();
            grid.DataSource = types;
            SetEditable(true);
        }

        protected override void SaveData()
        {
            dataServer.SaveLuxSensorTypes(types);
            // After the save the grid gets a new table instead of the edited one, so the next Save
            // starts from the stored rows.
            types = dataServer.GetLuxSensorTypes();
            grid.DataSource = types;
        }
    }
}
