// Stand-in for the client portal and heatmap data types that the project server hands to the client.
using System;
using System.Collections.Generic;

namespace Zalvanix.ZMC.Client.clientPortal
{
    public enum PortalConnectionResult
    {
        Connected = 0,
        PortalDisabled = 1,
        ServerInvalidOrDown = 2
    }

    [Serializable]
    public class ClientPortalProject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Customer { get; set; }
        public override string ToString() => Name;
    }

    [Serializable]
    public class ClientPortalProjectDatabase
    {
        public int Id { get; set; }
        public string DatabaseName { get; set; }
        public bool IsCommissioningModule { get; set; }
    }

    [Serializable]
    public class ClientPortalProjectViewModel
    {
        public ClientPortalProject ClientPortalProject { get; set; }
        public ClientPortalProjectDatabase ClientPortalProjectDatabase { get; set; }
    }
}

namespace Zalvanix.ZMC.Heatmapping
{
    [Serializable]
    public class SensorSlice
    {
        public string ModuleId { get; set; }
        public int ChannelId { get; set; }
        public int SensorId { get; set; }
        public DateTime StartTime { get; set; }
        public uint Count { get; set; }
    }
}
