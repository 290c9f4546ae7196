/*
 * Counts, for each floor, how many inserted blocks share each layer, using only rows with a
 * non-empty ModName. A layer is labelled an estimation item when its name matches one of the
 * estimation item names, ignoring case. Floors are sorted by name and the layers within each floor
 * by key. The info line shows the floor count and the sum of all counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LightscapeDbAggregator.Aggregator;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmDeviceReport : frmGridDialog
    {
        private IDbAggregator dbAggregator;
        private IDataServer dataServer;
        private EstimationView estimationView;

        public frmDeviceReport(Dictionary<DisplayFloorArgs, DataSetEntities> floors, IDbAggregator dbAggregator, List<EstimationItem> estimationItems, IDataServer dataServer, EstimationView estimationView)
        {
            this.dbAggregator = dbAggregator;
            this.dataServer = dataServer;
            this.estimationView = estimationView;
            Text = "Device Report";
            // A null estimation list is treated as empty, so every group is then labelled Device.
            var estimationNames = new HashSet<string>((estimationItems ?? new List<EstimationItem>()).Select(i => i.Name), StringComparer.InvariantCultureIgnoreCase);
            var table = new DataTable();
            table.Columns.Add("Floor", typeof(string));
            table.Columns.Add("Item", typeof(string));
            table.Columns.Add("Kind", typeof(string));
            table.Columns.Add("Count", typeof(int));
            foreach (var floor in floors.OrderBy(f => f.Key.FloorName))
                foreach (var item in floor.Value.dtInsert.Rows.Cast<DataSetEntities.dtInsertRow>()
                    .Where(r => !r.IsModNameNull() && !string.IsNullOrEmpty(r.ModName))
                    .GroupBy(r => r.layer).OrderBy(g => g.Key))
                    table.Rows.Add(floor.Key.FloorName, item.Key, estimationNames.Contains(item.Key) ? "Estimation item" : "Device", item.Count());
            // For example, two floors with groups of 3, 5 and 2 blocks read "2 floors, 10 items".
            lblInfo.Text = string.Format("{0} floors, {1} items", floors.Count, table.AsEnumerable().Sum(r => r.Field<int>("Count")));
            grid.DataSource = table;
        }
    }
}
