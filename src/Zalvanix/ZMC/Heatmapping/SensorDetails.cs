/*
 * Collects the presence sensors placed on a graphic window and provides them for heatmap building.
 * The constructor reads each PRESENCE-layer row once, keys it by module name, module channel and
 * the sensor number taken from the function name, and stores its id and drawing position.
 * FrameSourceUtils turns heatmap parameters into counts of 5-minute slices and maps engine slices
 * back to drawable points through those keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Heatmapping
{
    public class DatapointKey
    {
        public string Id { get; set; }
        public string ModuleId { get; set; }
        public int SensorNo { get; set; }
    }

    class SensorDetails
    {
        private readonly Dictionary<(string, int, int), DatapointKey> keys = new Dictionary<(string, int, int), DatapointKey>();
        private readonly Dictionary<(string, int, int), (double X, double Y)> positions = new Dictionary<(string, int, int), (double, double)>();

        public SensorDetails(IDataServer dataServer, INetworkEngine net, GraphicWindow gw)
        {
            // Caches each module's channel so the engine is asked once per module; module names
            // match here regardless of case, although the tuple keys below compare them exactly.
            var channels = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            DataTable inserted = gw.InsertedObjects;
            if (inserted == null)
                return;

            foreach (DataRow row in inserted.Rows)
            {
                if (!string.Equals(row["layer"].ToString(), "PRESENCE", StringComparison.OrdinalIgnoreCase))
                    continue;
                string module = row["ModName"].ToString();
                string func = row["FuncName"].ToString();
                // The sensor number is the run of trailing digits in the function name:
                // "Presence12" gives 12, while a name ending in a letter gives none and its row is
                // skipped.
                string digits = new string(func.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
                if (module.Length == 0 || digits.Length == 0)
                    continue;

                int channel;
                if (!channels.TryGetValue(module, out channel))
                {
                    // A channel that yields no integer becomes 0.
                    channel = Zalvanix.ZMC.Client.ModuleParser.Util.ExtractInt(net.GetAppDevicesChannel(module)) ?? 0;
                    channels.Add(module, channel);
                }

                var key = (module, channel, int.Parse(digits));
                // When keys repeat, the first row supplies both the id and the position.
                if (keys.ContainsKey(key))
                    continue;
                keys.Add(key, new DatapointKey { Id = module + "." + func + "." + row["ID"], ModuleId = module, SensorNo = key.Item3 });
                positions.Add(key, (Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"])));
            }
        }

        public int Count { get { return keys.Count; } }

        public IEnumerable<(string, int, int)> GetSensorKeys()
        {
            return keys.Keys;
        }

        public DatapointKey GetDatapointKey((string, int, int) sensorKey)
        {
            DatapointKey key;
            return keys.TryGetValue(sensorKey, out key) ? key : null;
        }

        public double GetAverageNearestNeighbour()
        {
            var points = positions.Values.ToList();
            // Fewer than two sensors give a fixed 100 instead of a distance.
            if (points.Count < 2)
                return 100;

            // Takes, for each point, the distance to its closest other point, then the mean:
            // (0,0), (3,4) and (10,4) give 5, 5 and 7, averaging about 5.67.
            return points.Select((p, i) => points.Where((q, j) => j != i)
                                                 .Min(q => Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y))))
                         .Average();
        }
    }

    static class FrameSourceUtils
    {
        public static int GetSliceSize(HeatmapParams prms)
        {
            TimeSpan period = prms.Animated ? prms.FramePeriod : prms.Duration;
            // Counts 5-minute units in one frame, or in the whole duration when not animated: a
            // 1-hour period gives 12, and anything under 10 minutes gives 1.
            return Math.Max(1, (int)(period.TotalMinutes / 5));
        }

        public static int GetRepeats(HeatmapParams prms)
        {
            if (!prms.Animated)
                return 1;
            // Number of frames, rounded up: 8 hours with a 15-minute period gives a slice of 3 and
            // 480 / 15 = 32 frames.
            return Math.Max(1, (int)Math.Ceiling(prms.Duration.TotalMinutes / (5.0 * GetSliceSize(prms))));
        }

        public static List<DataPoint> SlicesToFrame(SensorDetails sensors, IEnumerable<SensorSlice> slices)
        {
            var frame = new List<DataPoint>();
            foreach (var slice in slices)
            {
                DatapointKey key = sensors.GetDatapointKey((slice.ModuleId, slice.ChannelId, slice.SensorId));
                // Slices with no matching sensor key are dropped from the frame.
                if (key == null)
                    continue;
                frame.Add(new DataPoint { Id = key.Id, ModuleName = key.ModuleId, SensorNo = key.SensorNo, Value = slice.Count });
            }
            return frame;
        }
    }
}
