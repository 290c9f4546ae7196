/*
 * Writes devices and their bindings from the network engine to an XML merge file, and builds
 * per-device signature strings for comparing devices. Both walk each device's blocks and variables
 * and use BoundPoints to normalise point names. Dispose only drops the engine reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class mergeFileProcessor : IDisposable
    {
        private INetworkEngine net;
        private string drive;
        private frmAdjustAutoMergeSelection.MergeMode mode;

        public mergeFileProcessor(INetworkEngine net, string drive, frmAdjustAutoMergeSelection.MergeMode mode)
        {
            this.net = net;
            this.drive = drive;
            this.mode = mode;
        }

        public void GenerateMergeFile(HashSet<string> devices, string path)
        {
            var root = new XElement("Merge",
                new XAttribute("Mode", mode.ToString()),
                new XAttribute("Created", DateTime.Now.ToString("s")),
                new XAttribute("Level", Merge.GetLevel(devices)));
            var bindings = new List<XElement>();
            var seen = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (string device in devices.OrderBy(d => d, new LogicalStringComparer()))
            {
                string template = net.GetDeviceTemplateName(device) ?? "";
                var element = new XElement("Device",
                    new XAttribute("Name", device),
                    new XAttribute("Template", template),
                    new XAttribute("Channel", "" + net.GetAppDevicesChannel(device)),
                    new XAttribute("Virtual", IsVirtualTemplate(template)));
                foreach (string fb in net.GetFuncBlocks(device))
                {
                    // In NoBlockUpdate mode Block elements are left out, but the block's bindings
                    // are still collected.
                    if (mode != frmAdjustAutoMergeSelection.MergeMode.NoBlockUpdate)
                        element.Add(new XElement("Block", new XAttribute("Name", fb)));
                    foreach (string nv in net.GetNVs(device, fb))
                        foreach (string point in BoundPoints(device, fb, nv))
                        {
                            string hub = device + "." + fb + "." + nv;
                            // The set holds both directions, case-insensitively, so a pair is
                            // written once; after A.fb.nv to B.fb.nv is added, the same pair seen
                            // from B's side is skipped.
                            if (seen.Add(hub + "|" + point) && seen.Add(point + "|" + hub))
                                bindings.Add(new XElement("Binding", new XAttribute("Hub", hub), new XAttribute("Tgt", point)));
                        }
                }
                root.Add(element);
            }
            root.Add(bindings);
            // Creates the target folder first so Save does not fail on a missing directory.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            new XDocument(root).Save(path);
        }

        public string GetSignature(string device)
        {
            // Template name, then each block name followed by its sorted points as fb.nv>point,
            // joined by semicolons; template T with block fb1 bound from nv1 to d2.fb.nv gives
            // T;fb1;fb1.nv1>d2.fb.nv.
            var parts = new List<string> { net.GetDeviceTemplateName(device) ?? "" };
            foreach (string fb in net.GetFuncBlocks(device))
            {
                parts.Add(fb);
                foreach (string nv in net.GetNVs(device, fb))
                    parts.AddRange(BoundPoints(device, fb, nv).OrderBy(p => p).Select(p => fb + "." + nv + ">" + p));
            }
            return string.Join(";", parts);
        }

        private IEnumerable<string> BoundPoints(string device, string fb, string nv)
        {
            var points = net.GetBoundPoints(device, fb, nv);
            if (points == null) return Enumerable.Empty<string>();
            // A null list yields nothing; a point with fewer than three dot-separated parts gets
            // the variable appended, so d2.fb becomes d2.fb.nv1 for nv1.
            return points.Select(p => p.Split('.').Length >= 3 ? p : p + "." + nv);
        }

        public static bool IsVirtualTemplate(string template)
        {
            // Case-insensitive substring test; null gives false.
            return template != null && template.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public void Dispose()
        {
            net = null;
        }
    }
}
