/*
 * Plain data classes for the runtime dashboard: lamp runtime against lamp life, zones, and monthly
 * energy per year.
 */
using System.Collections.Generic;

namespace Zalvanix.ZMC.Client.Runtime_Dashboard
{
    public class LampRuntime
    {
        public int Runtime { get; set; }
        public int Life { get; set; }
        public int ZoneId { get; set; }

        public double Percentage
        {
            // Runtime 1500 with Life 6000 gives 25.0. A Life of zero or less gives 0, and a
            // runtime past the life gives over 100.
            get { return Life > 0 ? Runtime * 100.0 / Life : 0; }
        }
    }

    public class Zone
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Zones are equal by Id alone, with names ignored, and GetHashCode returns that Id to
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Zone;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class EnergyUsage
    {
        public int Month { get; set; }
        public double KWh { get; set; }
    }

    public class EnergyReport
    {
        public string Year { get; set; }
        public List<EnergyUsage> EnergyUsages { get; set; } = new List<EnergyUsage>();
    }
}
