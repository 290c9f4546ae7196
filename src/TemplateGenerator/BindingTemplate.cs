/*
 * Builds a binding template from a spreadsheet and a merge. Block names and device-to-name pairs
 * come from the spreadsheet. A merge binding is kept only when both its hub and its target devices
 * resolve to a semantic name. Resolving writes that name into each Device; for a virtual device
 * reached through another device of its module, it also adds an auto-located block. ToXDocument
 * then writes the blocks, the auto blocks and the distinct bindings as one XML document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvanix.ZMC.Client.TemplateGenerator
{
    public class BindingTemplate
    {
        /// <summary>
        /// Keyed by trimmed device name, ignoring case; a later spreadsheet pair with the same key
        /// overwrites an earlier one.
        /// </summary>
        private readonly Dictionary<string, string> deviceToName;

        public string Name { get; private set; }
        public List<Block> Blocks { get; private set; }
        public List<Binding> Bindings { get; private set; }
        public List<XElement> AutoBlocks { get; private set; }

        public BindingTemplate(BindingSpreadsheet spreadsheet, Merge merge)
        {
            Name = spreadsheet.TemplateName;
            Blocks = spreadsheet.Blocks.Where(b => !string.IsNullOrEmpty(b.Name)).Select(b => new Block { Name = blockName(b.Name), Cols = b.Cols }).ToList();
            deviceToName = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var pair in spreadsheet.DeviceToNameMap.Where(p => !string.IsNullOrEmpty(p.Key)))
                deviceToName[pair.Key.Trim()] = blockName(pair.Value);

            AutoBlocks = new List<XElement>();
            Bindings = new List<Binding>();
            var seen = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var binding in merge.Bindings)
            {
                // When the hub fails, the target is not resolved, so its SemanticName stays
                // untouched.
                if (!resolve(binding.Hub.Device) || !resolve(binding.Target.Device))
                    continue;
                // Bindings that serialise to the same XML, ignoring case, are kept once, and the
                // first one wins.
                if (seen.Add(binding.ToXElement().ToString()))
                    Bindings.Add(binding);
            }
        }

        private bool resolve(Device device)
        {
            string name;
            if (deviceToName.TryGetValue(device.Name.Trim(), out name))
            {
                device.SemanticName = name;
                return true;
            }

            // A non-virtual device has only its own name to go by.
            if (!device.IsVirtual)
                return false;

            string module = moduleOf(device.Name);
            string source = deviceToName.Where(p => string.Equals(moduleOf(p.Key), module, StringComparison.InvariantCultureIgnoreCase))
                                        .Select(p => p.Value)
                                        .FirstOrDefault();
            if (source == null)
                return false;

            // Example: virtual device A.B.nvoLamp3, with A.B.dev1 mapped to Room_1, becomes
            // Room_1_nvoLamp3 with FuncBlockType nvoLamp. A name without a dot is both its own
            // module and its own last segment.
            string fb = device.Name.Substring(device.Name.LastIndexOf('.') + 1);
            device.SemanticName = source + "_" + fb;
            // Only one auto block is made per semantic name, however many devices share it.
            if (!AutoBlocks.Any(b => string.Equals((string)b.Attribute("Name"), device.SemanticName, StringComparison.InvariantCultureIgnoreCase)))
            {
                AutoBlocks.Add(new XElement("Block",
                    new XAttribute("Name", device.SemanticName),
                    new XAttribute("MaxCount", 1),
                    new XAttribute("AutoLocate", source),
                    new XAttribute("FuncBlockType", fb.TrimEnd("0123456789".ToCharArray()))));
            }
            return true;
        }

        // The binder splits "block.NV" at its one dot, so a block name keeps none.
        private static string blockName(string name)
        {
            return name.Replace('.', '_');
        }

        private static string moduleOf(string deviceName)
        {
            int dot = deviceName.LastIndexOf('.');
            return dot < 0 ? deviceName : deviceName.Substring(0, dot);
        }

        public XDocument ToXDocument()
        {
            // Auto blocks follow the spreadsheet blocks. Every block gets MaxCount 1, and SCPTs
            // stays empty.
            return new XDocument(
                new XElement("BindingTemplate",
                    new XAttribute("Name", Name),
                    new XElement("Blocks",
                        Blocks.Select(b => new XElement("Block",
                            new XAttribute("Name", b.Name),
                            new XAttribute("MaxCount", 1),
                            new XAttribute("Cols", b.Cols)))
                        .Concat(AutoBlocks)),
                    new XElement("Bindings", Bindings.Select(b => b.ToXElement())),
                    new XElement("SCPTs")));
        }

        public void WriteToFile(string filename)
        {
            ToXDocument().Save(filename);
        }
    }
}
