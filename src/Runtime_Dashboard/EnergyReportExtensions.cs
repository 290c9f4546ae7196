/*
 * Turns periodical runtime rows into one EnergyReport a year, summing kWh per month by the start
 * time that each row's period id maps to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Zalvanix.ZMC.Client.Runtime_Dashboard
{
    public static class EnergyReportExtensions
    {
        public static IEnumerable<EnergyReport> ToEnergyReports(this IEnumerable<DataRow> periodicals, Dictionary<int, DateTime> periodLookup)
        {
            // Rows whose id is absent from periodLookup are skipped, and a null kwh counts as 0.
            // Years and months come out ascending, months without rows are left out, and the work
            // runs only when the result is enumerated.
            return periodicals
                .Where(r => periodLookup.ContainsKey(r.Field<int>("runtimeperiodical_id")))
                .Select(r => new { Start = periodLookup[r.Field<int>("runtimeperiodical_id")], KWh = Convert.ToDouble(r["kwh"] == DBNull.Value ? 0 : r["kwh"]) })
                .GroupBy(p => p.Start.Year)
                .OrderBy(g => g.Key)
                .Select(year => new EnergyReport
                {
                    Year = year.Key.ToString(),
                    EnergyUsages = year.GroupBy(p => p.Start.Month)
                                       .OrderBy(m => m.Key)
                                       .Select(m => new EnergyUsage { Month = m.Key, KWh = m.Sum(p => p.KWh) })
                                       .ToList()
                });
        }
    }
}
