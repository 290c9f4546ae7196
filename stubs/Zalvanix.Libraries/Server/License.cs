// Stand-in for the maker's licence types shared by the client and the project server.
using System;

namespace Zalvanix.ZMC.Global
{
    [Flags]
    public enum LicenseTypes : long
    {
        None = 0,
        Lightscape = 1L << 0,
        Lighting2008 = 1L << 1,
        ProTools = 1L << 2,
        DemoROMode = 1L << 3,
        ROMode = 1L << 4,
        IO8 = 1L << 5,
        IO32 = 1L << 6,
        ALC = 1L << 7,
        ALCLITE = 1L << 8,
        CPD = 1L << 9,
        MultiFloor = 1L << 10,
        AccessLocalization = 1L << 11,
        AccessPointBased = 1L << 12,
        AdvancedEmergency = 1L << 13,
        AdvancedPDRanges = 1L << 14,
        CommChannelDiagnostics = 1L << 15,
        DisplayLED = 1L << 16,
        EnergyReporting = 1L << 17,
        EstimationUplift = 1L << 18,
        HeatMapping = 1L << 19,
        IPFlowRateMetering = 1L << 20,
        LightplanLcms = 1L << 21,
        ProjectManagement = 1L << 22,
        Estimation = 1L << 23,
        EnergyTracking = 1L << 24,
        EnergyMonitoring = 1L << 25,
        EnergyStatistics = 1L << 26
    }

    [Serializable]
    public class License
    {
        public string LicenseName { get; set; }
        public string LicenseKey { get; set; }
        public LicenseTypes LicenseType { get; set; }
        public DateTime? Expires { get; set; }

        public License() { }

        public License(string licenseName, string licenseKey)
        {
            LicenseName = licenseName;
            LicenseKey = licenseKey;
        }
    }
}
