/*
 * Loads binding templates from the XML files in a folder and then walks the rows of a spreadsheet
 * source, binding network variables and setting configuration properties through the network
 * engine. Each row names a template and supplies block names for the template's parameters. Run
 * drives the flow per row: getTemplate picks the template, GetBlocks resolves the row's blocks,
 * getAutoBlocks finds further unbound blocks on the same devices, addNvs builds each
 * BindStructure, and setScpt writes configuration values. knownUsedBlocks and blocksToBeUsed
 * persist across rows, so a block auto-located for one row is not handed out again for a later
 * one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.TemplateGenerator;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client {
    public class TemplatedBinder {
        public Action OnTemplateCompleted { get; set; }

        /// <summary>
        /// Templates are keyed by their Name attribute, ignoring case; Add throws if two files
        /// declare the same name, and that exception escapes the constructor.
        /// </summary>
        private Dictionary<string, bindingTemplate> templateStore = new Dictionary<string, bindingTemplate>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Caches blocks found to have a related hub on one of their NVs, so later freshness checks
        /// skip the network queries.
        /// </summary>
        private HashSet<string> knownUsedBlocks = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Blocks reserved by blockFresh during this binder's lifetime; once a block is added here
        /// it is never reported fresh again, even for a later row.
        /// </summary>
        private HashSet<string> blocksToBeUsed = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Logging sink; Run sets a heading per spreadsheet row so errors group by source location,
        /// and clears it with null at the end.
        /// </summary>
        public interface iLog {
            void SetLogHeading(string heading);
            void LogError(string msg);
            void LogMessage(string msg);
        }

        private iLog log;
        private INetworkEngine net;
        private string sourceFile;

        /// <summary>
        /// Templates load eagerly, so a missing folder or malformed template XML throws here; the
        /// spreadsheet is opened only when Run is called.
        /// </summary>
        public TemplatedBinder(string sourceFolder, string sourceFile, INetworkEngine net, iLog log) {
            this.net = net;
            this.log = log;
            this.sourceFile = sourceFile;
            loadTemplates(sourceFolder);
        }

        private void loadTemplates(string sourceFolder) {
            foreach (string file in Directory.EnumerateFiles(sourceFolder, "*.xml")) {
                string templateName;
                if (isBindingTemplate(file, out templateName))
                    templateStore.Add(templateName, new bindingTemplate(XDocument.Load(file)));
            }
        }

        /// <summary>
        /// Streams only as far as the root element and returns true only when the root is named
        /// BindingTemplate (case-sensitive) and carries a Name attribute; for example, a root of
        /// BindingTemplate with Name "Mixer" gives "Mixer", while any other root gives false.
        /// </summary>
        private bool isBindingTemplate(string sourceFile, out string templateName) {
            templateName = null;

            using (XmlReader r = XmlReader.Create(sourceFile)) {
                if (!r.Read())
                    return false;

                // Skips the declaration, comments and whitespace that may precede the root
                // element.
                while (r.NodeType != XmlNodeType.Element)
                    if (!r.Read()) return false;

                if (r.Name != "BindingTemplate")
                    return false;

                templateName = r.GetAttribute("Name");

                return templateName != null;
            }
        }

        /// <summary>
        /// A missing device is logged with a per-name diagnosis, and bind-failed errors from the NS
        /// source are swallowed; any other exception propagates to the per-row catch in Run.
        /// </summary>
        private void doBind(BindStructure bs) {
            try {
                net.Bind(bs);
            }
            catch (Exception e) when (LnsError.IsLnsError(e, "LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice)) {
                log.LogError("Could not locate the following NVs specified for binding:\r\n" + getBadNameList(bs));
            }
            catch (Exception e) when (LnsError.IsLnsError(e, "NS", (int)LnsError.LnsErrorValues.kLnsBindFailed)) {
                // ignoring bind "failures" - which may or may not be genuine failures - but we have had such things being reported when in fact the binding worked
            }
        }

        /// <summary>
        /// Binding happens only after all auto blocks are located; when getAutoBlocks logs a
        /// failure and returns null, the row is abandoned before any bind or SCPT write.
        /// </summary>
        private void processTemplate(bindingTemplate bt, Dictionary<string, string> bindingParams) {
            var specifiedBlocks = bt.GetBlocks(bindingParams, s => false);
            if (specifiedBlocks == null) return;

            var autoBlocks = getAutoBlocks(bt, specifiedBlocks);
            if (autoBlocks == null) return;

            // Each template binding becomes one BindStructure whose hub and target NVs expand over
            // every block listed for the semantic name, so a hub naming a semantic with two blocks
            // yields two hub NVs.
            foreach (var b in bt.Bindings) {
                BindStructure bs = new BindStructure() { Unbind = false };
                addNvs(b.Hub, specifiedBlocks, autoBlocks, bs.AddNvHub, true);
                addNvs(b.Target, specifiedBlocks, autoBlocks, bs.AddNvTarget, false);

                if (bs.HubNvs.Count > 1)
                    bindMultiple(bs);
                else
                    doBind(bs);
            }

            // Scpts is null when the template has no SCPT elements.
            if (bt.Scpts == null) return;

            foreach (var scpt in bt.Scpts)
                setScpt(scpt, specifiedBlocks, autoBlocks);
        }

        private void bindMultiple(BindStructure bs) {
            //broadcast binds can't handle nv fixed rate - need to do bind for each hub nv separately
            foreach (NetworkVariable hub in bs.HubNvs.Cast<NetworkVariable>())
                doBind(getBindForSingleHub(bs, hub));
        }

        /// <summary>
        /// Pairs one hub with every target; for example, 2 hubs and 3 targets become two binds,
        /// each with 1 hub and 3 targets.
        /// </summary>
        private BindStructure getBindForSingleHub(BindStructure bs, NetworkVariable hub) {
            BindStructure bindStructure = new BindStructure();

            foreach (NetworkVariable nv in bs.TargetNvs.Cast<NetworkVariable>())
                bindStructure.AddNvTarget(nv);

            bindStructure.AddNvHub(hub);
            return bindStructure;
        }
        /// <summary>
        /// Re-queries the network for every hub and target NV; the HashSet drops repeated names, so
        /// an NV used twice is reported once, and each line carries the reason from badPart.
        /// </summary>
        private string getBadNameList(BindStructure bs) {
            var nameChecker = new nameChecker(net);

            HashSet<string> badNames = new HashSet<string>(
                bs.HubNvs.Cast<NetworkVariable>().Concat<NetworkVariable>(bs.TargetNvs.Cast<NetworkVariable>())
                .Select(n => n.FullName)
                .Where(nameChecker.IsBad));

            return string.Join("\r\n", badNames.Select(nameChecker.GetDetail));
        }

        /// <summary>
        /// The SCPT name has the form semantic.property; blocks come from the row first and
        /// otherwise from the auto-located map, and when neither supplies one nothing is written
        /// (unlike addNvs, which throws).
        /// </summary>
        void setScpt(bindingTemplate.scpt scpt, ILookup<string, string> specifiedBlocks, Dictionary<string, string> autoBlocks) {
            string[] parts = scpt.Scpt.Split('.');

            if (parts.Length != 2)
                throw new Exception("Invalid SCPT specification " + scpt.Scpt);

            // An ILookup returns an empty sequence for an absent key rather than throwing.
            List<string> fbs = specifiedBlocks[parts[0]].ToList();

            if (fbs.Count == 0 && autoBlocks.ContainsKey(parts[0]))
                fbs.Add(autoBlocks[parts[0]]);

            foreach (string blockName in fbs) {
                string[] nameParts = blockName.Split('.');
                if (nameParts.Length != 2)
                    throw new Exception("Internal Error: Unexpected block " + blockName);

                try {
                    // For a control-priority SCPT, the value written is derived from a block name
                    // instead of taken from Value: the last integer GetInts returns for the first
                    // row block under the SCPT's semantic name. First throws when the row lists no
                    // such block.
                    if (scpt.IsVirtualControlPriorityScpt()) {

                        var module = nameParts[0];
                        var mixerFbName = nameParts[1];
                        var cpName = parts[1];

                        // The priority is the last number in the name of the first block
                        // given for the control's semantic name.
                        var controlFbName = specifiedBlocks[scpt.Scpt.VirtualDeviceGetSemanticName()].First();
                        int nameIndex = controlFbName.GetInts().Last();

                        setConfigProperty(module, mixerFbName, cpName, nameIndex.ToString());
                    }
                    else {
                        setConfigProperty(nameParts[0], nameParts[1], parts[1], scpt.Value);
                    }
                }
                catch (Exception e) when (LnsError.IsLnsError(e, "LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice)) {
                    log.LogError("Could not locate the following SCPTs specified for binding:\r\n" + getBadScptDetail(nameParts[0], nameParts[1], parts[1]));
                }
                catch (Exception e) when (LnsError.IsLnsError(e, "LNS", 40)) {
                    log.LogError("Invalid SCPT format \"" + scpt.Value + "\" for binding:\r\n" + getBadScptDetail(nameParts[0], nameParts[1], parts[1]));
                }
                catch (Exception e) when (LnsError.IsLnsError(e, "NS", (int)LnsError.LnsErrorValues.kLnsBindFailed)) {
                    // ignoring bind "failures" - which may or may not be genuine failures - but we have had such things being reported when in fact the binding worked
                }
            }
        }

        /// <summary>
        /// With no '|' the value is written as a single property; otherwise each element i is
        /// written to array index i, so "0|1|0" sends values 0, 1, 0 with indexes 0, 1, 2, and
        /// "1||2" sends three values with an empty middle one.
        /// </summary>
        void setConfigProperty(string appDeviceName, string lonMarkObjectName, string configPropertyName, string cpValue) {
            //we permit a compressed semantic to be used appended like 0|1|0, witch 1 in position 1 based at 0, in a situation where a complete compressed
            //collection is unnecessary ,  a | symbol will be used as the seperator between elements and from here it is fed via a string array to the INetworkEngine
            var cpParts = cpValue.Split('|');

            if (cpParts.Count() == 1) {
                net.SetConfigPropertyEx(appDeviceName, lonMarkObjectName, null, configPropertyName, cpValue);
            }
            else {
                int[] indexes = cpParts.Select((p, i) => i).ToArray();
                StringCollection setValues = new StringCollection();
                setValues.AddRange(cpParts);
                net.SetCPArray(appDeviceName, lonMarkObjectName, configPropertyName, setValues, indexes);
            }
        }
        private string getBadScptDetail(string module, string fb, string scpt) {
            nameChecker nameChecker = new nameChecker(net);

            return nameChecker.GetSCPTDetail(module + "." + fb + "." + scpt);
        }
        /// <summary>
        /// Diagnoses why a device.block.item name fails, returning a description of the first
        /// failing part or null when every part checks out.
        /// </summary>
        private class nameChecker {
            INetworkEngine net;

            public nameChecker(INetworkEngine net) {
                this.net = net;
            }

            public bool IsBad(string nvName) {
                return badPart(nvName, "NV", getNvs) != null;
            }

            private IEnumerable<string> getNvs(string module, string fb) => net.GetNVs(module, fb).Cast<string>();
            private IEnumerable<string> getScpts(string module, string fb) => net.GetCPs(module, fb, false).Cast<string>();

            /// <summary>
            /// Checks run in order: part count, then device, then functional block, then the item,
            /// and the first failure stops the check. A name that IsUniqueDeviceName reports as
            /// unique is treated as an absent module.
            /// </summary>
            private string badPart(string itemName, string itemType, Func<string, string, IEnumerable<string>> getItems) {
                string[] parts = itemName.Split('.');
                string ret;

                if (parts.Length != 3)
                    ret = "Name must contain 3 parts";
                else if (net.IsUniqueDeviceName(parts[0]))
                    ret = "Module '" + parts[0] + "'";
                else {
                    IEnumerable<string> fns = null;
                    try {
                        fns = getItems(parts[0], parts[1]);
                    }
                    catch (Exception e) when (LnsError.IsLnsError(e, "LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice)) {
                        return "Functional Block '" + parts[1] + "'";
                    }

                    // The item is matched ignoring case; for example, Dev1.Fb1.nvoX is reported as
                    // bad only if Fb1 lists no NV named nvox in any casing.
                    if (!fns.Any(s => s.Equals(parts[2], StringComparison.OrdinalIgnoreCase)))
                        ret = itemType + " '" + parts[2] + "'";
                    else
                        ret = null;
                }

                return ret;
            }

            public string GetDetail(string nvName) => "    " + nvName + ": " + badPart(nvName, "NV", getNvs);
            public string GetSCPTDetail(string scpt) => "    " + scpt + ": " + badPart(scpt, "SCPT", getScpts);
        }

        /// <summary>
        /// nvName has the form semantic.nvName, and each resolved block has the form device.block;
        /// one NetworkVariable is passed to addNv per block, and a semantic with no block throws,
        /// which aborts the row.
        /// </summary>
        void addNvs(string nvName, ILookup<string, string> specifiedBlocks, Dictionary<string, string> autoBlocks, Action<NetworkVariable> addNv, bool isHub) {
            string[] parts = nvName.Split('.');

            if (parts.Length != 2)
                throw new Exception("Invalid NV specification " + nvName);

            List<string> fbs = specifiedBlocks[parts[0]].ToList();

            if (fbs.Count == 0 && autoBlocks.ContainsKey(parts[0]))
                fbs.Add(autoBlocks[parts[0]]);

            if (fbs.Count == 0)
                throw new Exception("Could not find a matching block for NV " + nvName);

            foreach (string fb in fbs) {
                string[] fbParts = fb.Split('.');
                if (fbParts.Length != 2)
                    throw new Exception("Internal Error: Unexpected block " + fb);

                addNv(new NetworkVariable() { DeviceName = fbParts[0], FbName = fbParts[1], NvName = parts[1] });
            }
        }

        /// <summary>
        /// Each template block with an AutoLocate source is searched for on the devices of the
        /// row's blocks for that source. The first block whose name starts with the functional
        /// block type, is not named elsewhere in the row, and is fresh gets mapped from the
        /// template block name to device.block. For example, AutoLocate="Mixer" with row blocks
        /// Dev1.Mixer1 and Dev1.Mixer2 searches only Dev1.
        /// </summary>
        Dictionary<string, string> getAutoBlocks(bindingTemplate bt, ILookup<string, string> specifiedBlocks) {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            HashSet<string> knownBlocks
                = new HashSet<string>(specifiedBlocks.SelectMany(s => s.ToList())); //blocks already specified in spreadsheet

            foreach (bindingTemplate.block b in bt.Blocks.Where(b => b.AutolocateSource != null)) {
                var specifiedDevices = specifiedBlocks[b.AutolocateSource].Select(getDeviceName).Distinct();
                bool located = false;

                foreach (string d in specifiedDevices) {
                    try {
                        var blocks = net.GetFuncBlocks(d).Cast<string>();
                        foreach (string fb in blocks.Where(s => s.StartsWith(b.GetAutoLocateFunctionalBlockType(), StringComparison.InvariantCultureIgnoreCase))) {
                            // The order here matters, because blockFresh reserves a block it
                            // accepts: checking knownBlocks first keeps blocks already named in
                            // the row from being reserved.
                            if (!knownBlocks.Contains(d + "." + fb) && blockFresh(d, fb)) {
                                ret.Add(b.Name, d + "." + fb);
                                located = true;
                                break;
                            }
                        }
                    }
                    catch (COMException e) when (LnsError.IsLnsError(e, "LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice)) {
                        log.LogError("Could not locate device " + d + " specified");
                        return null;
                    }

                    if (located)
                        break;
                }

                // A single unplaceable auto block fails the whole row, since null makes
                // processTemplate return before any binding.
                if (!located) {
                    log.LogError("Could not locate an unused block for " + b.Name);
                    return null;
                }
            }

            return ret;
        }

        /// <summary>
        /// A block is fresh when it is neither cached as used nor reserved and none of its NVs has
        /// a related hub. Returning true also reserves it, so two calls on the same block return
        /// true and then false.
        /// </summary>
        bool blockFresh(string device, string fb) {
            string id = device + "." + fb;

            if (knownUsedBlocks.Contains(id) || blocksToBeUsed.Contains(id))
                return false;

            foreach (string nv in net.GetNVs(device, fb)) {
                if (net.ReturnRelatedHubs(device, fb, nv).Any()) {
                    knownUsedBlocks.Add(device + "." + fb);
                    return false;
                }
            }

            blocksToBeUsed.Add(id);
            return true;
        }

        /// <summary>
        /// For example, "Dev1.Mixer1" gives "Dev1"; names with more or fewer than one dot throw.
        /// </summary>
        string getDeviceName(string fullName) {
            string[] parts = fullName.Split('.');

            if (parts.Length != 2)
                throw new Exception("Invalid block name specified: " + fullName);

            return parts[0];
        }

        /// <summary>
        /// Inverse of blockFresh with logging; like blockFresh, it reserves a block it finds fresh
        /// as a side effect.
        /// </summary>
        bool blockNotFresh(string blockName) {
            string[] parts = blockName.Split('.');

            if (parts.Length != 2)
                throw new Exception("Invalid block name specified: " + blockName);

            bool ret = !blockFresh(parts[0], parts[1]);

            if (ret)
                log.LogError("The block " + blockName + " is already bound");

            return ret;
        }

        /// <summary>
        /// Rows are processed one at a time: the template column key is "1" for transposed data and
        /// "A" otherwise, with "Template" as the fallback.
        /// </summary>
        internal void Run() {
            using (TemplateSpreadsheetDataReader data = new TemplateSpreadsheetDataReader(sourceFile)) {
                while (data.Read()) {
                    // An exception in one row is logged with its full text, and processing
                    // continues with the next row.
                    try {
                        log.SetLogHeading(data.LocationDesc);

                        bindingTemplate bt = getTemplate(data.Data, (data.Transposed ? "1" : "A"), "Template");
                        if (bt != null)
                            processTemplate(bt, data.Data);
                    }
                    catch (Exception e) {
                        log.LogError("===============\r\n"
                            + "The following Exception occured:\r\n"
                            + e.ToString()
                            + "\r\n===============\r\n\r\n");
                    }

                    OnTemplateCompleted();
                }
            }

            log.SetLogHeading(null);
            log.LogMessage("\r\nBINDING COMPLETED");
        }

        /// <summary>
        /// The first key present in the row decides the outcome; if it names an unknown template,
        /// the method logs and returns null without trying the later keys.
        /// </summary>
        bindingTemplate getTemplate(Dictionary<string, string> data, params string[] templateDataKeys) {
            foreach (string key in templateDataKeys)
                if (data.ContainsKey(key)) {
                    string templateName = data[key];

                    if (templateStore.ContainsKey(templateName))
                        return templateStore[templateName];
                    else {
                        log.LogError(string.Format("The template {0} could not be located", templateName));
                        return null;
                    }
                }

            log.LogError("No template was specified by the source data");
            return null;
        }
    }

    /// <summary>
    /// Parsed form of a template file: the Blocks and Bindings elements are required, since Element
    /// returns null when one is missing, while SCPTs is optional.
    /// </summary>
    class bindingTemplate {
        public string Name { get; private set; }

        public List<block> Blocks { get; private set; }

        public List<binding> Bindings { get; private set; }

        public List<scpt> Scpts { get; private set; }

        public bindingTemplate(XDocument bindingTemplateXML) {
            Name = (string)bindingTemplateXML.Root.Attribute("Name");

            Blocks = bindingTemplateXML.Root.Element("Blocks").Elements("Block").Select(x => new block(x)).ToList();
            Bindings = bindingTemplateXML.Root.Element("Bindings").Elements("Binding").Select(x => new binding(x)).ToList();

            // Using Elements here means a missing SCPTs element tests as empty rather than
            // throwing, which leaves Scpts null.
            if (bindingTemplateXML.Root.Elements("SCPTs").Elements("SCPT").Any())
                Scpts = bindingTemplateXML.Root.Element("SCPTs").Elements("SCPT").Select(x => new scpt(x)).ToList();
        }

        /// <summary>
        /// Maps each template block name to the trimmed values of its parameter columns in the row,
        /// dropping blank values and "*". For example, Name="Sensor" with Cols="C D" and a row
        /// where C is " Dev1.S1 " and D is "*" gives Sensor mapped to Dev1.S1. Returns null if
        /// invalidBlock accepts any value.
        /// </summary>
        public ILookup<string, string> GetBlocks(Dictionary<string, string> parms, Func<string, bool> invalidBlock) {
            var blocks = Blocks.SelectMany(b => b.ParamNames
                .Where(p => parms.ContainsKey(p))
                .Select(p => new { p, val = parms[p].Trim() }) // don't want our aliases to show up with whitespace around them
                .Where(a => !string.IsNullOrWhiteSpace(a.val) && a.val != "*")
                .Select(a => a.val),
                (b, a) => new { k = b.Name, v = a });

            // blocks is a deferred query, so it is evaluated once for this check and again for the
            // lookup.
            if (blocks.Select(s => s.v).Count<string>(invalidBlock) > 0)
                return null;

            return blocks.ToLookup(p => p.k, p => p.v);
        }

        public class block {
            public string Name { get; private set; }
            public int MaxCount { get; private set; }
            public string AutolocateSource { get; private set; }
            public List<string> ParamNames { get; private set; }

            public string FunctionalBlockType { get; private set; }

            /// <summary>
            /// Falls back to the block Name when FuncBlockType is absent or empty.
            /// </summary>
            public string GetAutoLocateFunctionalBlockType() {
                return !string.IsNullOrEmpty(FunctionalBlockType) ? FunctionalBlockType : Name;
            }

            public block(XElement x) {
                Name = (string)x.Attribute("Name");
                // The explicit int conversion throws when the MaxCount attribute is missing.
                MaxCount = (int)x.Attribute("MaxCount");
                AutolocateSource = (string)x.Attribute("AutoLocate");
                // Cols takes precedence over Position, and names are separated by single spaces;
                // with neither attribute the list holds one empty name.
                ParamNames = ((string)x.Attribute("Cols") ?? (string)x.Attribute("Position") ?? "").Split(' ').ToList();
                FunctionalBlockType = x.Attribute("FuncBlockType")?.Value;
            }
        }

        public class binding {
            public string Hub { get; private set; }
            public string Target { get; private set; }

            /// <summary>
            /// Hub and Tgt are expected to have the form semantic.nvName, which addNvs enforces.
            /// </summary>
            public binding(XElement x) {
                Hub = (string)x.Attribute("Hub");
                Target = (string)x.Attribute("Tgt");
            }
        }

        public class scpt {
            public string Scpt { get; private set; }
            public string Value { get; private set; }
            public string MasterValue { get; private set; }

            public scpt(XElement x) {
                Scpt = (string)x.Attribute("Name");
                Value = (string)x.Attribute("Value");
                MasterValue = x.Attribute("MasterValue")?.Value;
            }

            /// <summary>
            /// True only when MasterValue is non-empty and the last dot-separated part of the name
            /// is exactly SCPTcontrolPriority (case-sensitive).
            /// </summary>
            public bool IsVirtualControlPriorityScpt() {
                return !string.IsNullOrEmpty(MasterValue) && Scpt.Split('.').Last() == "SCPTcontrolPriority";
            }
        }
    }
}
