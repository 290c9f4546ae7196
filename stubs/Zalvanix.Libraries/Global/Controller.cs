// Stands in for the maker's Zalvanix.ZMC.Global.Controller (a floor's controller network variable, from GetProjectControllers).
using System;

namespace Zalvanix.ZMC.Global
{
    /// <summary>
    /// Holds five read-only values set once by the constructor.
    /// </summary>
    [Serializable]
    public class Controller
    {
        public Controller(string appDevice, string lonMarkObject, string networkVariable, string value, bool enabled)
        {
            AppDevice = appDevice;
            LonMarkObject = lonMarkObject;
            NetworkVariable = networkVariable;
            Value = value;
            Enabled = enabled;
        }

        public string AppDevice { get; }

        public string LonMarkObject { get; }

        public string NetworkVariable { get; }

        public string Value { get; }

        public bool Enabled { get; }
    }
}
