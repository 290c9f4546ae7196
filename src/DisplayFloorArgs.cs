using System;
using System.Data;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// One floor node of the building tree: the files and settings needed to open its drawing.
    /// </summary>
    public class DisplayFloorArgs : EventArgs
    {
        public int ProjectNodeID { get; set; }
        public string FloorName { get; set; }
        /// <summary>Local folder of the project's resources, ending with a separator.</summary>
        public string Path { get; set; }
        public string Dwg { get; set; }
        public string LampDb { get; set; }
        public string GroupDb { get; set; }
        public string WebBackground { get; set; }
        public string WebXMLDatabase { get; set; }
        public string Monitorset { get; set; }
        public bool PollMonitorset { get; set; }
        public string ScaleRatio { get; set; }
        public int Repeats { get; set; } = 1;
        public Controllers Controllers { get; } = new Controllers();
        public string CadLayers { get; set; }
        public string GraphicLayers { get; set; }
        public DataRow DataRow { get; set; }

        public override string ToString()
        {
            return FloorName;
        }
    }
}
