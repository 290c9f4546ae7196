/*
 * Gathers the runtime-dashboard data in one object. FromServer reads the dashboard style and the
 * zone, runtime, lamp-type, extension and period tables from the servers. It then builds
 * ZoneLookup, which maps each device name to the runtime zones whose module it names.
 * GetRuntimePeriodical uses that lookup to pick one zone's periodical rows. An instance made with
 * new holds empty tables and lookups, so its members can be read before any server call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvanix.ZMC.Server;
using ZMCBase.Enums;

namespace Zalvanix.ZMC.Client.Runtime_Dashboard
{
    public class EnergyDashboardArgs
    {
        private DataTable dtRuntimePeriodical = new DataTable();

        public RuntimeDashboardStyle RuntimeDashboardStyle { get; set; } = RuntimeDashboardStyle.Contemporary;
        public DataTable DtSummaryAlarmZones { get; set; } = new DataTable();
        public DataTable DtRuntimePeriods { get; set; } = new DataTable();
        public IEnumerable<DataRow> Runtimes { get; set; } = new DataRow[0];
        public IEnumerable<DataRow> LampTypes { get; set; } = new DataRow[0];
        /// <summary>
        /// Empty lookups serve until FromServer runs; indexing them with any key gives an empty
        /// sequence.
        /// </summary>
        public ILookup<int, DataRow> ExtLookup { get; set; } = new DataRow[0].ToLookup(r => 0);
        public ILookup<string, int> ZoneLookup { get; set; } = new int[0].ToLookup(i => "");
        public int TotalRuntimes { get; set; }

        public static EnergyDashboardArgs FromServer(IProjectServer projectServer, IDataServer dataServer)
        {
            var args = new EnergyDashboardArgs();

            RuntimeDashboardStyle style;
            // A missing or unparsable setting keeps the Contemporary default.
            if (Enum.TryParse(projectServer.GetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle), out style))
                args.RuntimeDashboardStyle = style;

            args.DtSummaryAlarmZones = dataServer.GetSummaryAlarmZoneModules();
            var runtimes = dataServer.GetRunTimeData().AsEnumerable().ToList();
            args.Runtimes = runtimes;
            args.TotalRuntimes = runtimes.Count;
            args.LampTypes = dataServer.GetLampTypes().AsEnumerable().ToList();
            // Groups the extension rows by runtime_id, so ExtLookup[id] gives that runtime's rows,
            // or none.
            args.ExtLookup = dataServer.GetRunTimeDataExt().AsEnumerable().ToLookup(r => r.Field<int>("runtime_id"));
            args.DtRuntimePeriods = dataServer.GetRuntimePeriods();
            args.dtRuntimePeriodical = dataServer.GetRuntimePeriodical();

            var zoneModules = args.DtSummaryAlarmZones.AsEnumerable()
                                  .Where(r => r.Field<bool>("Is_Runtime_Zone"))
                                  .Select(r => new { Id = (int)r["SAZ_Id"], Module = r["Module"].ToString() })
                                  .ToList();
            // Both the runtime rows and the periodical rows need an appdevice column. Example: if
            // zone 4 has module Site.Floor1.Dev7, appdevice dev7 matches it, so ZoneLookup["DEV7"]
            // holds 4. One device may fall in several zones.
            args.ZoneLookup = runtimes.Concat(args.dtRuntimePeriodical.AsEnumerable())
                                      .Select(r => r["appdevice"].ToString())
                                      .Distinct(StringComparer.InvariantCultureIgnoreCase)
                                      .SelectMany(a => zoneModules.Where(z => isModule(z.Module, a)).Select(z => new { AppDevice = a, z.Id }))
                                      .ToLookup(z => z.AppDevice, z => z.Id, StringComparer.InvariantCultureIgnoreCase);
            return args;
        }

        /// <summary>
        /// A match needs the whole name or a suffix that follows a dot, so Site.XDev7 does not
        /// match Dev7.
        /// </summary>
        private static bool isModule(string modulePath, string appDevice)
        {
            return string.Equals(modulePath, appDevice, StringComparison.InvariantCultureIgnoreCase)
                || modulePath.EndsWith("." + appDevice, StringComparison.InvariantCultureIgnoreCase);
        }

        public IEnumerable<DataRow> GetRuntimePeriodical(int zoneId)
        {
            var rows = dtRuntimePeriodical.AsEnumerable();
            if (zoneId == 0)
                return rows;
            // A row whose device is in no zone gets an empty lookup entry, so it drops out.
            return rows.Where(r => ZoneLookup[r["appdevice"].ToString()].Contains(zoneId));
        }
    }
}
