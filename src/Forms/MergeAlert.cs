/*
 * Holds merge problems as simple records. It reads stored alerts back from the data server and
 * stores new ones, returning an in-memory copy for immediate display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class MergeAlert
    {
        public int Id { get; set; }
        public string MergeFile { get; set; }
        public string Device { get; set; }
        public string Alert { get; set; }
        public DateTime Created { get; set; }
    }

    public static class MergeAlertList
    {
        public static List<MergeAlert> GetAllMergeAlerts(IDataServer dataServer)
        {
            DataTable dt = dataServer.GetMergeAlerts();
            return dt.Rows.Cast<DataRow>().Select(r => new MergeAlert
            {
                Id = Convert.ToInt32(r["id"]),
                MergeFile = r["merge_file"].ToString(),
                Device = r["device"].ToString(),
                Alert = r["alert"].ToString(),
                Created = r["created"] is DateTime ? (DateTime)r["created"] : DateTime.MinValue
            }).ToList();
        }

        public static MergeAlert Add(IDataServer dataServer, string mergeFile, string device, string alert)
        {
            dataServer.InsertMergeAlert(mergeFile, device, alert);
            // The returned alert keeps Id at 0 and takes its time from the local clock, since
            // nothing is read back after the insert.
            return new MergeAlert { MergeFile = mergeFile, Device = device, Alert = alert, Created = DateTime.Now };
        }
    }
}
