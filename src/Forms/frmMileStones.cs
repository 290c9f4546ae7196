/*
 * Edits the project's milestones in the shared grid dialog, labelled with the project name. The
 * constructor loads and binds the table and enables editing. SaveData, which the dialog's Save
 * button calls, stores the table and then binds a freshly loaded one.
 */
using System.Data;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmMileStones : frmGridDialog
    {
        private IDataServer dataServer;
        private IProjectServer projectServer;
        private INetworkEngine net;
        private DataTable mileStones;

        public frmMileStones(IDataServer dataServer, IProjectServer projectServer, INetworkEngine net)
        {
            this.dataServer = dataServer;
            this.projectServer = projectServer;
            this.net = net;
            Text = "Mile Stones";
            lblInfo.Text = "Project milestones for " + projectServer.GetProjectName();
            mileStones = dataServer.GetMileStones();
            grid.DataSource = mileStones;
            SetEditable(true);
        }

        protected override void SaveData()
        {
            dataServer.SaveMileStones(mileStones);
            // From here on the grid shows the table as reloaded after the save, not the copy the
            // user edited.
            mileStones = dataServer.GetMileStones();
            grid.DataSource = mileStones;
        }
    }
}
