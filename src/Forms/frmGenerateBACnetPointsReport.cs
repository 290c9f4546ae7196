/*
 * Runs the server's BACnet point report behind a wait form. It then shows the returned table in
 * the shared grid dialog, which stays read-only here, with the project name and row count above
 * it.
 */
using System.Data;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmGenerateBACnetPointsReport : frmGridDialog
    {
        public frmGenerateBACnetPointsReport(IProjectServer projectServer, DataTable points)
        {
            Text = "BACnet Control Point Report";
            lblInfo.Text = projectServer.GetProjectName() + ": " + points.Rows.Count + " control points";
            grid.DataSource = points;
        }

        public static void Execute(IProjectServer projectServer, IDataServer dataServer)
        {
            DataTable points = null;
            WaitForm.WaitFor("Regenerating control point report ...", () => points = dataServer.GenerateBACnetPointsReport());
            // If points is still null after the wait, an empty table is bound, so the label reads
            // "0 control points" and the grid shows no rows.
            using (var frm = new frmGenerateBACnetPointsReport(projectServer, points ?? new DataTable()))
                frm.ShowDialog();
        }
    }
}
