/*
 * Compares the current addressing from the data server with an optional baseline XML file and
 * shows the rows that differ in a grid dialog. Those rows can be saved with their schema. A
 * current row counts as unchanged only if some baseline row has the same signature. Cancelling the
 * baseline prompt leaves the known set empty, so every current row goes into the delta.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmCreateAddressingDelta : frmGridDialog
    {
        private DataTable delta;

        public frmCreateAddressingDelta(DataTable delta, string baseline)
        {
            this.delta = delta;
            Text = "Create Addressing Changes File";
            lblInfo.Text = delta.Rows.Count + " changed rows" + (baseline == null ? " (no baseline: all rows)" : " since " + baseline);
            grid.DataSource = delta;
            btnSave.Text = "Save file...";
            btnSave.Visible = true;
        }

        public static void Execute(IDataServer dataServer, IProjectServer projectServer)
        {
            DataTable current = dataServer.GetAddressing();
            current.TableName = "Addressing";
            string baseline = null;
            var known = new HashSet<string>();
            using (var dlg = new OpenFileDialog() { Filter = "Addressing files (*.xml)|*.xml|All files (*.*)|*.*", Title = "Select baseline addressing file (Cancel for none)" })
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    baseline = dlg.FileName;
                    var old = new DataTable();
                    old.ReadXml(baseline);
                    known.UnionWith(old.Rows.Cast<DataRow>().Select(signature));
                }
            // Clone copies the columns but no rows, so ImportRow can add the chosen rows under the
            // same schema.
            DataTable delta = current.Clone();
            foreach (DataRow row in current.Rows.Cast<DataRow>().Where(r => !known.Contains(signature(r))))
                delta.ImportRow(row);
            using (var frm = new frmCreateAddressingDelta(delta, baseline))
                frm.ShowDialog();
        }

        /// <summary>
        /// Joins every column as name=value, sorted by column name, so column order does not
        /// matter. For example, columns B=2 and A=1 give "A=1|B=2". Two rows match only when they
        /// have the same column names and values that convert to the same strings.
        /// </summary>
        internal static string signature(DataRow row)
        {
            return string.Join("|", row.Table.Columns.Cast<DataColumn>().OrderBy(c => c.ColumnName).Select(c => c.ColumnName + "=" + Convert.ToString(row[c])));
        }

        protected override void SaveData()
        {
            using (var dlg = new SaveFileDialog() { Filter = "Addressing files (*.xml)|*.xml", DefaultExt = "xml", Title = "Save Addressing Changes File" })
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    delta.WriteXml(dlg.FileName, XmlWriteMode.WriteSchema);
                    MessageBox.Show(delta.Rows.Count + " rows written to " + dlg.FileName, Text);
                }
        }
    }
}
