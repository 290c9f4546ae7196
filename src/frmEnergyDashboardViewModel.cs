/*
 * Computes lamp runtime statistics, either across all lamps or for one zone. ZoneChanged is the
 * entry point: it filters the lamp runtimes passed to the constructor, refills RuntimePercentages
 * with one row per chart bucket, and then sets the minimum, maximum and average runtime.
 */
using System.Collections.Generic;
using Zalvanix.ZMC.Client.Runtime_Dashboard;
using ZMCBase;
using System.Linq;
using System.ComponentModel;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// One chart bucket: its lifetime value from the chart setup, paired with the share of lamps in
    /// its range on a 0 to 100 scale.
    /// </summary>
    public class RuntimePercentage
    {
        public double PercentageOfLifetime { get; set; } 
        public double PercentageOfLamps { get; set; } 

    }


    public class frmEnergyDashboardViewModel : BindableBase
    {
        readonly List<LampRuntime> _lampRuntimes;
        readonly IEnumerable<Zone> _zones;

        private int _minRuntime;
        private int _maxRuntime;
        private int _averageRuntime;
        private string _currentZone;
    
        /// <summary>
        /// Cleared and refilled in place on each zone change; the list object itself is not
        /// replaced.
        /// </summary>
        public BindingList<RuntimePercentage> RuntimePercentages { get; private set; }

        public frmEnergyDashboardViewModel(List<LampRuntime> lampRuntimes,IEnumerable<Zone> zones)
        {
            _lampRuntimes = lampRuntimes;
            _zones = zones;

            RuntimePercentages = new BindingList<RuntimePercentage>();
        }

        public int MinRuntime
        {
            get { return _minRuntime; }
            set { SetProperty(ref _minRuntime, value, "MinRuntime"); }
        }

        public int MaxRuntime
        {
            get { return _maxRuntime; }
            set { SetProperty(ref _maxRuntime, value, "MaxRuntime"); }
        }

        public int AverageRuntime
        {
            get { return _averageRuntime; }
            set { SetProperty(ref _averageRuntime, value, "AverageRuntime"); }
        }

        public string CurrentZone
        {
            get { return _currentZone; }
            set { SetProperty(ref _currentZone, value, "CurrentZone"); }
        }

        public void ZoneChanged(Zone zone,IEnumerable<(double, int, int)> chartSetup)
        {
            var zoneId = zone.Id;
           

            CurrentZone = zone.Name;
            RuntimePercentages.Clear();

            // A zone Id of 0 selects every lamp. The filter is deferred, so each Any and Count
            // below runs it again.
            IEnumerable<LampRuntime> lampRuntimesInZone = zoneId == 0 ? _lampRuntimes : _lampRuntimes.Where(lr => lr.ZoneId == zoneId);


            // Each tuple holds the lifetime value, an inclusive lower bound and an exclusive upper
            // bound on lamp Percentage. With 10 lamps and 3 of them in [20, 40), that bucket gets
            // 30.
            chartSetup.Select(rcs => new RuntimePercentage
            {
                PercentageOfLifetime = rcs.Item1,
                PercentageOfLamps = lampRuntimesInZone.Any() ? (double)lampRuntimesInZone.Count(l => l.Percentage >= rcs.Item2 && l.Percentage < rcs.Item3) / lampRuntimesInZone.Count() * 100 : 0
                }).ToList().ForEach(b => RuntimePercentages.Add(b));

            SetRuntimeRanges(lampRuntimesInZone);
        }

        private void SetRuntimeRanges(IEnumerable<LampRuntime> lampRuntimes)
        {
            // Min and Max throw on an empty sequence. With no lamps, the three runtime figures
            // are 0.
            if (!lampRuntimes.Any())
            {
                MinRuntime = 0;
                MaxRuntime = 0;
                AverageRuntime = 0;
                return;
            }

            MinRuntime = lampRuntimes.Min(l => l.Runtime);
            MaxRuntime = lampRuntimes.Max(l => l.Runtime);
            // The cast truncates, so an average of 10.7 becomes 10.
            AverageRuntime = (int)lampRuntimes.Average(l => l.Runtime);
        }
    }        
}
