/*
 * Holds a binding's device and a spreadsheet block. A device's SemanticName falls back to
 * Name.ToSafeDeviceName() until it is set, and setting it to null restores the fallback.
 */
using Zalvanix.ZMC.Base;

namespace Zalvanix.ZMC.Client.TemplateGenerator
{
    public class Device
    {
        private string semanticName;

        public string Name { get; set; }
        public bool IsVirtual { get; set; }

        public string SemanticName
        {
            get { return semanticName ?? Name.ToSafeDeviceName(); }
            set { semanticName = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Block
    {
        public string Name { get; set; }
        public string Cols { get; set; }
    }
}
