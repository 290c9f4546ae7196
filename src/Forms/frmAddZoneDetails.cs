/*
 * Builds a table of module channels for a new summary alarm zone from the selected graphic items
 * and the selection flags, then shows it in the inherited grid. On confirm it stores the zone and
 * one mask record per module. Callers set the flags and then call updateDetailsScreen; confirm
 * rebuilds the table only if it was never built. Channel numbers come from the first integer in
 * each function name and are stored zero-based.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAddZoneDetails : frmGridDialog
    {
        /// <summary>
        /// Codes for the kind of channel, written to the Mask column and handed to SetMaskChannel
        /// with each channel.
        /// </summary>
        private const int LampMask = 1;
        private const int SensorMask = 2;
        private const int SwitchMask = 3;
        private IDataServer dataServer;
        private INetworkEngine net;
        private List<GraphicItemInfo> selectedItems;
        private string zoneName;
        private bool runtimeZone;
        private DataTable details;

        public frmAddZoneDetails(IDataServer dataServer, INetworkEngine net, List<GraphicItemInfo> selectedItems, string zoneName, bool runtimeZone)
        {
            this.dataServer = dataServer;
            this.net = net;
            this.selectedItems = selectedItems;
            this.zoneName = zoneName;
            this.runtimeZone = runtimeZone;
            Text = "Zone Details";
            btnOk.Text = "Confirm";
            btnOk.Click += (s, e) => confirm();
            btnCancel.Visible = true;
            CancelButton = btnCancel;
        }

        public bool LampsSelected { get; set; }
        public bool SensorsSelected { get; set; }
        public bool SwitchesSelected { get; set; }
        public bool ModulesSelected { get; set; }
        public bool AddEntireModuleSelected { get; set; }
        public List<(string, string, bool, string)> routersAndModules { get; set; }

        public void updateDetailsScreen()
        {
            details = new DataTable();
            details.Columns.Add("Module", typeof(string));
            details.Columns.Add("Mask", typeof(int));
            details.Columns.Add("Channel", typeof(int));
            details.Columns.Add("Function", typeof(string));
            // Adds a row only when the name holds a positive integer. If GetFirstInt yields 3, the
            // row gets channel 2; a name with no number, or with 0, is skipped.
            Action<string, int, string> add = (module, mask, func) =>
            {
                var channel = func.GetFirstInt();
                if (channel.HasValue && channel.Value > 0) details.Rows.Add(module, mask, channel.Value - 1, func);
            };
            foreach (var item in selectedItems)
            {
                // Lights count only when their function name starts with Lamp, ignoring case.
                // Presence and switch items are taken whatever their name.
                if (item.Type == "LIGHTS" && LampsSelected && item.FuncName.StartsWith("Lamp", StringComparison.OrdinalIgnoreCase)) add(item.Module, LampMask, item.FuncName);
                else if (item.Type == "PRESENCE" && SensorsSelected) add(item.Module, SensorMask, item.FuncName);
                else if (item.Type == "SWITCHES" && SwitchesSelected) add(item.Module, SwitchMask, item.FuncName);
            }
            // Whole-module mode adds every Lamp function block of each module that has a selected
            // item of a chosen type. A channel already added from a selected item gets a second
            // row.
            if (ModulesSelected && AddEntireModuleSelected)
            {
                // DEVICES is always in the list, so device items pick their module even when no
                // type flag is set.
                var types = new List<string> { "DEVICES" };
                if (LampsSelected) types.Add("LIGHTS");
                if (SensorsSelected) types.Add("PRESENCE");
                if (SwitchesSelected) types.Add("SWITCHES");
                foreach (string module in selectedItems.Where(i => types.Contains(i.Type)).Select(i => i.Module).Distinct())
                    foreach (string fb in net.GetFuncBlocks(module).Cast<string>().Where(f => f.StartsWith("Lamp", StringComparison.OrdinalIgnoreCase)))
                        add(module, LampMask, fb);
            }
            // The module count is the number of distinct module names among the rows, so a module
            // with no qualifying channel is not counted.
            lblInfo.Text = string.Format("Zone \"{0}\"{1}: {2} channels on {3} modules", zoneName, runtimeZone ? " (runtime zone)" : "",
                details.Rows.Count, details.AsEnumerable().Select(r => r.Field<string>("Module")).Distinct().Count());
            grid.DataSource = details;
        }

        /// <summary>
        /// Runs the same path as pressing Confirm, without user input.
        /// </summary>
        public void SimulateConfirmButton()
        {
            confirm();
        }

        private void confirm()
        {
            // If the screen was never filled, the table is built here from the current flags.
            if (details == null) updateDetailsScreen();
            // The zone is inserted first so its id can be put on each module record.
            int zoneId = dataServer.InsertSummaryAlarmZones(zoneName, runtimeZone);
            foreach (var module in details.AsEnumerable().GroupBy(r => r.Field<string>("Module")))
            {
                // The module is stored as its router name, a dot, then the module name, with the
                // router found from the module's channel. All three masks start at zero, and only
                // the grouped rows' channels are set.
                var zoneModule = new SummaryAlarmZoneModule()
                {
                    Module = BaseUtil.GetRouterNameFromChannel(net.GetAppDevicesChannel(module.Key)) + "." + module.Key,
                    ZoneId = zoneId,
                    LampMask = 0x0,
                    SensorMask = 0x0,
                    SwitchMask = 0x0,
                };
                foreach (var row in module)
                    zoneModule.SetMaskChannel(row.Field<int>("Channel"), row.Field<int>("Mask"), true);
                dataServer.UpdateSummaryAlarmZonesModules(zoneModule);
            }
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
