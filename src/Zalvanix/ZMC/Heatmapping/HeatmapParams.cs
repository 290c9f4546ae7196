/*
 * Holds the choices for one heatmap: what to show, the start, the covered duration, and whether
 * and at what period it animates.
 */
using System;

namespace Zalvanix.ZMC.Heatmapping
{
    public enum HeatmapSubject
    {
        ValueSubject,
        CountSubject,
        DwellSubject
    }

    public class HeatmapParams
    {
        public HeatmapSubject Subject { get; set; }
        public DateTime? StartTime { get; set; }
        public TimeSpan Duration { get; set; }
        public TimeSpan FramePeriod { get; set; }
        public bool Animated { get; set; }
    }
}
