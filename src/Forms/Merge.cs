/*
 * Reads merge XML files in two ways. Initialise, used with the one-argument constructor, parses
 * one file into function-block devices and bindings, works out a level, and flags switch blocks
 * whose bindings match no target by number. Start, used with the longer constructor, applies each
 * file to the live network. It adds missing devices, checks blocks on existing ones, creates
 * bindings and stores every problem as an alert. It then stamps each file as processed, copies it
 * to a history folder and shows a summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.TemplateGenerator;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class Merge
    {
        private string fileName;
        private INetworkEngine net;
        private IDataServer dataServer;
        private ZMCNetworkView networkView;
        private string[] fileNames;
        private string userName;
        private bool allowProcessed;
        private bool allowCommissioned;
        private string drive;

        /// <summary>
        /// These results are filled by Initialise; until it runs, the lists are empty and Level is
        /// 0.
        /// </summary>
        public List<Device> Devices { get; private set; } = new List<Device>();
        public List<Binding> Bindings { get; private set; } = new List<Binding>();
        public List<string> InvalidDevices { get; private set; } = new List<string>();
        public int Level { get; private set; }
        public bool IsInvalid => InvalidDevices.Count > 0;

        public Merge(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// allowProcessed lets files already stamped Processed run again; allowCommissioned lets
        /// bindings be made on targets that are already bound.
        /// </summary>
        public Merge(INetworkEngine net, IDataServer dataServer, ZMCNetworkView networkView, string[] fileNames, string userName, bool allowProcessed, bool allowCommissioned, string drive)
        {
            this.net = net;
            this.dataServer = dataServer;
            this.networkView = networkView;
            this.fileNames = fileNames;
            this.userName = userName;
            this.allowProcessed = allowProcessed;
            this.allowCommissioned = allowCommissioned;
            this.drive = drive;
        }

        /// <summary>
        /// For each name, the part before the first dot must split on dashes into exactly three
        /// parts, and the middle part goes to GetFirstInt. For "A-B2-C.SW1" that part is "B2",
        /// while "AB.SW1" is skipped. The first name that yields a value decides, and 0 is returned
        /// when none does.
        /// </summary>
        public static int GetLevel(IEnumerable<string> deviceNames)
        {
            foreach (string name in deviceNames)
            {
                var nameParts = name.Split('.')[0].Split('-');
                if (nameParts.Length != 3) continue;
                var level = nameParts[1].GetFirstInt();
                if (level.HasValue) return level.Value;
            }
            return 0;
        }

        public void Initialise()
        {
            var root = XDocument.Load(fileName).Root;
            // Module names whose Device element has Virtual set to true; a missing attribute
            // counts as false.
            var virtualModules = new HashSet<string>(root.Elements("Device")
                .Where(d => (bool?)d.Attribute("Virtual") ?? false)
                .Select(d => (string)d.Attribute("Name")), StringComparer.InvariantCultureIgnoreCase);
            var blocks = new Dictionary<string, Device>(StringComparer.InvariantCultureIgnoreCase);
            // Maps an endpoint like "M1.SW2.nvoA" to the device for block "M1.SW2" and the
            // variable "nvoA" by splitting at the last dot. Blocks are cached case-insensitively,
            // so every binding that touches the same block shares one Device.
            Func<string, BindingElement> element = s =>
            {
                int dot = s.LastIndexOf('.');
                string block = dot < 0 ? s : s.Substring(0, dot);
                Device device;
                if (!blocks.TryGetValue(block, out device))
                {
                    int moduleDot = block.IndexOf('.');
                    // The block counts as virtual when its part after the module starts with
                    // Virtual or its module ("M1" above) is listed as virtual. A dotless block is
                    // checked by its whole name.
                    string fb = moduleDot < 0 ? "" : block.Substring(moduleDot + 1);
                    device = new Device
                    {
                        Name = block,
                        IsVirtual = fb.StartsWith("Virtual", StringComparison.OrdinalIgnoreCase) || virtualModules.Contains(moduleDot < 0 ? block : block.Substring(0, moduleDot))
                    };
                    blocks.Add(block, device);
                }
                return new BindingElement(device, dot < 0 ? "" : s.Substring(dot + 1));
            };
            Bindings = root.Elements("Binding").Select(b => new Binding { Hub = element((string)b.Attribute("Hub")), Target = element((string)b.Attribute("Tgt")) }).ToList();
            Devices = blocks.Values.ToList();
            // A Level attribute on the root wins; otherwise the level is derived from block names,
            // which GetLevel cuts back to the module at the first dot.
            Level = (int?)root.Attribute("Level") ?? GetLevel(Devices.Select(d => d.Name));
            // A non-virtual switch hub is invalid when no target's name ends in the same number as
            // its own. If GetInts gives [1, 2] for the hub and [7, 2] for one target, both last
            // values are 2 and the hub passes.
            InvalidDevices = Bindings.Where(b => !b.Hub.Device.IsVirtual && isSwitch(b.Hub.Device.Name))
                .GroupBy(b => b.Hub.Device.Name, StringComparer.InvariantCultureIgnoreCase)
                .Where(g => !g.Any(b => b.Target.Device.Name.GetInts().LastOrDefault() == g.Key.GetInts().Last()))
                .Select(g => g.Key).ToList();
        }

        private static bool isSwitch(string block)
        {
            int dot = block.IndexOf('.');
            return dot >= 0 && block.Substring(dot + 1).StartsWith("SW", StringComparison.OrdinalIgnoreCase) && block.Substring(dot + 1).GetInts().Any();
        }

        public void Start()
        {
            var alerts = new List<MergeAlert>();
            int devicesAdded = 0, bindingsMade = 0;
            // All file work runs inside WaitFor; the counters and alerts gathered there feed the
            // summary shown after it returns.
            WaitForm.WaitFor("Applying merge file(s) ...", () =>
            {
                foreach (string file in fileNames)
                {
                    string name = Path.GetFileName(file);
                    var doc = XDocument.Load(file);
                    var root = doc.Root;
                    // Only the presence of Processed is checked. A skipped file is neither stamped
                    // nor copied.
                    if (root.Attribute("Processed") != null && !allowProcessed)
                    {
                        alerts.Add(MergeAlertList.Add(dataServer, name, "", "File already processed on " + (string)root.Attribute("Processed") + "; skipped"));
                        continue;
                    }
                    // Rebuilt for each file and extended as devices are added, so bindings can
                    // refer to devices created earlier in the same file.
                    var existing = new HashSet<string>(net.GetAllAppDeviceNames().Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
                    foreach (var device in root.Elements("Device"))
                    {
                        string deviceName = (string)device.Attribute("Name");
                        // Existing devices are never re-created; their Block children are only
                        // checked against the device's functional blocks, with one alert per
                        // missing block.
                        if (existing.Contains(deviceName))
                        {
                            var blocks = new HashSet<string>(net.GetFuncBlocks(deviceName).Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
                            foreach (var block in device.Elements("Block").Select(b => (string)b.Attribute("Name")).Where(b => !blocks.Contains(b)))
                                alerts.Add(MergeAlertList.Add(dataServer, name, deviceName, "Functional block " + block + " not found on the device"));
                            continue;
                        }
                        try
                        {
                            net.AddAppDevice((string)device.Attribute("Channel"), deviceName, (string)device.Attribute("Template"));
                            existing.Add(deviceName);
                            devicesAdded++;
                        }
                        catch (Exception ex)
                        {
                            // A failed creation is recorded and the loop moves on; later bindings
                            // to this device then report it as not found.
                            alerts.Add(MergeAlertList.Add(dataServer, name, deviceName, "Device could not be created: " + ex.Message));
                        }
                    }
                    foreach (var binding in root.Elements("Binding"))
                    {
                        // Endpoints must have the form device.block.variable. A missing attribute
                        // becomes an empty string, which splits into one part and is reported as
                        // invalid.
                        var hub = ((string)binding.Attribute("Hub") ?? "").Split('.');
                        var target = ((string)binding.Attribute("Tgt") ?? "").Split('.');
                        string text = (string)binding.Attribute("Hub") + " -> " + (string)binding.Attribute("Tgt");
                        if (hub.Length != 3 || target.Length != 3)
                        {
                            alerts.Add(MergeAlertList.Add(dataServer, name, hub[0], "Invalid binding " + text));
                            continue;
                        }
                        if (!existing.Contains(hub[0]) || !existing.Contains(target[0]))
                        {
                            // The alert names the missing device: the target when the hub exists,
                            // otherwise the hub.
                            alerts.Add(MergeAlertList.Add(dataServer, name, existing.Contains(hub[0]) ? target[0] : hub[0], "Device not found for binding " + text));
                            continue;
                        }
                        try
                        {
                            if (net.IsBound(target[0], target[1], target[2]) && !allowCommissioned)
                            {
                                alerts.Add(MergeAlertList.Add(dataServer, name, target[0], "Already bound (commissioned); skipped " + text));
                                continue;
                            }
                            var bs = new BindStructure() { Unbind = false };
                            bs.AddNvHub(new NetworkVariable() { DeviceName = hub[0], FbName = hub[1], NvName = hub[2] });
                            bs.AddNvTarget(new NetworkVariable() { DeviceName = target[0], FbName = target[1], NvName = target[2] });
                            net.Bind(bs);
                            bindingsMade++;
                        }
                        catch (Exception ex)
                        {
                            alerts.Add(MergeAlertList.Add(dataServer, name, hub[0], "Binding failed " + text + ": " + ex.Message));
                        }
                    }
                    // The file is stamped and archived even when some of its entries failed; a
                    // later run without allowProcessed then skips it.
                    root.SetAttributeValue("Processed", DateTime.Now.ToString("s"));
                    root.SetAttributeValue("ProcessedBy", userName);
                    doc.Save(file);
                    // A null drive gives a path relative to the current directory; an earlier copy
                    // with the same name is overwritten.
                    string history = Path.Combine(drive ?? "", "Zalvanix", "Merge", "Processed");
                    Directory.CreateDirectory(history);
                    File.Copy(file, Path.Combine(history, name), true);
                }
            });
            if (networkView != null) networkView.RefreshNetworkTree();
            frmMergeFileResult.Execute(alerts, devicesAdded + bindingsMade);
        }
    }
}
