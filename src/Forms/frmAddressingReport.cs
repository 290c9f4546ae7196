/*
 * Read-only report that loads the addressing table from the data server into the inherited grid,
 * with the project name and row count shown above it.
 */
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAddressingReport : frmGridDialog
    {
        public frmAddressingReport(IDataServer dataServer, IProjectServer projectServer)
        {
            Text = "Addressing Report";
            var table = dataServer.GetAddressing();
            lblInfo.Text = projectServer.GetProjectName() + ": " + table.Rows.Count + " addressed items";
            grid.DataSource = table;
        }

        /// <summary>
        /// Shows the report modally and disposes of it once it closes.
        /// </summary>
        public static void Execute(IDataServer dataServer, IProjectServer projectServer)
        {
            using (var frm = new frmAddressingReport(dataServer, projectServer))
                frm.ShowDialog();
        }
    }
}
