// Stand-in for the project server's network engine, database aggregator and emergency test controller over the modules/fblocks/nvs/bindings tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Zalvanix.ZMC.Server;

namespace ProjectServer
{
    public partial class ProjectHost
    {
        private readonly ConcurrentDictionary<string, bool> daliGpCache = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private string currentDatabase;

        private static LnsException NoSuchDevice(string what) => new LnsException("LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice, "Could not locate " + what);

        private DataRow Module(string module) => Find("modules", r => Same(r["appdevice"], module)) ?? throw NoSuchDevice("device " + module);

        private DataRow FunctionBlock(string module, string funcBlock)
        {
            Module(module);
            return Find("fblocks", r => Same(r["appdevice"], module) && Same(r["lonmarkobject"], funcBlock)) ?? throw NoSuchDevice("functional block " + module + "." + funcBlock);
        }

        private DataRow Variable(string module, string funcBlock, string name) =>
            Find("nvs", r => Same(r["appdevice"], module) && Same(r["lonmarkobject"], funcBlock ?? "") && Same(r["name"], name));

        private static StringCollection Strings(IEnumerable<string> items)
        {
            var result = new StringCollection();
            result.AddRange(items.ToArray());
            return result;
        }

        public bool ManagementModeOnNet { get => KeyBool("ManagementMode"); set => SetKeyValue("ManagementMode", value.ToString()); }

        public bool IsNetAttached() => KeyBool("NetworkAttached");

        public List<string> GetDbAggregatorList() => Copy("databases").AsEnumerable().Select(r => TextOf(r, "database_name")).ToList();

        public AutoCommissioningThreadStatus GetAutoCommissioningThreadStatus() =>
            Enum.TryParse(GetKeyValue("AutoCommissioningStatus"), out AutoCommissioningThreadStatus s) ? s : AutoCommissioningThreadStatus.NOTRUNNING;

        public void SetAutoCommissioningThreadStatus(AutoCommissioningThreadStatus status) => SetKeyValue("AutoCommissioningStatus", status.ToString());

        public void InitiateAutomaticDiscovery(bool stop) =>
            SetAutoCommissioningThreadStatus(stop ? AutoCommissioningThreadStatus.NOTRUNNING : AutoCommissioningThreadStatus.RUNNING);

        public int GetCredits() => KeyInt("NetworkCredits", 0);

        public string GetNetworkName() => IsNetAttached() ? GetKeyValue("NetworkName") ?? "" : "";

        // One character per lamp block (Lamp1 first): "1" when its output is on, "0" when off.
        public Dictionary<string, string> GetLampStatuses()
        {
            var lamps = Copy("nvs", r => Same(r["name"], "nvoLampValue") && TextOf(r, "lonmarkobject").StartsWith("Lamp", StringComparison.OrdinalIgnoreCase)).AsEnumerable()
                .Select(r => (m: TextOf(r, "appdevice"), n: int.TryParse(TextOf(r, "lonmarkobject").Substring(4), out int n) ? n : 0, on: IsOn(TextOf(r, "value"))))
                .Where(l => l.n > 0);
            return lamps.GroupBy(l => l.m).ToDictionary(g => g.Key, g =>
            {
                var chars = new char[g.Max(l => l.n)];
                for (int i = 0; i < chars.Length; i++) chars[i] = '0';
                foreach (var l in g) chars[l.n - 1] = l.on ? '1' : '0';
                return new string(chars);
            });
        }

        private static bool IsOn(string switchValue)
        {
            string[] parts = (switchValue ?? "").Split(' ');
            return parts.Length == 2 ? parts[1] == "1" : double.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) && v > 0;
        }

        public List<(string Module, int Lamp, int Status)> GetLampFailures()
        {
            return Copy("failures", r => Same(r["failuretype"], "LampFailures") || Same(r["failuretype"], "BallastFailures")).AsEnumerable()
                .Select(r => (TextOf(r, "module"), int.TryParse(new string(TextOf(r, "device").Where(char.IsDigit).ToArray()), out int n) ? n : 0, Same(r["failuretype"], "LampFailures") ? 1 : 2))
                .ToList();
        }

        // Copies the variable types of the first other module with the same template onto the module's variables.
        public void SetFormatTypes(string module)
        {
            lock (ds)
            {
                string template = GetDeviceTemplateName(module);
                DataRow model = Find("modules", r => Same(r["template"], template) && !Same(r["appdevice"], module));
                if (model == null) return;
                foreach (DataRow n in TableNamed("nvs").Rows.Cast<DataRow>().Where(r => Same(r["appdevice"], module)))
                {
                    DataRow m = Variable(TextOf(model, "appdevice"), TextOf(n, "lonmarkobject"), TextOf(n, "name"));
                    if (m != null) n["nvtype"] = m["nvtype"];
                }
                TableNamed("nvs").AcceptChanges();
            }
        }

        public StringCollection GetAllAppDeviceNames() => Strings(Copy("modules").AsEnumerable().Select(r => TextOf(r, "appdevice")));

        public bool IsUniqueDeviceName(string name) => Find("modules", r => Same(r["appdevice"], name)) == null;

        public void AddAppDevice(string channel, string deviceName, string templateName)
        {
            lock (ds)
            {
                if (!IsUniqueDeviceName(deviceName)) throw new LnsException("NS", 4031, "A device named " + deviceName + " already exists");
                DataRow model = Find("modules", r => Same(r["template"], templateName)) ?? throw new LnsException("NS", 4032, "Unknown device template " + templateName);
                string source = TextOf(model, "appdevice");
                TableNamed("modules").Rows.Add(deviceName, channel, model["programid"], templateName, model["subsystem"], model["features"], false, model["router"]);
                foreach (DataRow f in TableNamed("fblocks").Rows.Cast<DataRow>().Where(r => Same(r["appdevice"], source)).ToList())
                    TableNamed("fblocks").Rows.Add(deviceName, f["lonmarkobject"], f["typeindex"]);
                foreach (DataRow n in TableNamed("nvs").Rows.Cast<DataRow>().Where(r => Same(r["appdevice"], source)).ToList())
                    TableNamed("nvs").Rows.Add(deviceName, n["lonmarkobject"], n["name"], n["kind"], n["nvtype"], n["value"]);
                ds.AcceptChanges();
            }
        }

        public string GetAppDeviceProgrammeID(string module) => TextOf(Module(module), "programid");

        public string GetAppDevicesChannel(string module) => TextOf(Module(module), "channel");

        public string GetDeviceTemplateName(string module) => TextOf(Module(module), "template");

        public string ReturnAppDeviceSubsystemPath(string module) => TextOf(Module(module), "subsystem");

        // Items are (router, module, isRouter, channel); routers come first with an empty module name.
        public List<(string, string, bool, string)> ListofRoutersandModules(bool includeModules)
        {
            var modules = Copy("modules").AsEnumerable().ToList();
            var result = modules.GroupBy(r => TextOf(r, "router")).Select(g => (g.Key, "", true, TextOf(g.First(), "channel"))).ToList();
            if (includeModules)
                result.AddRange(modules.Select(r => (TextOf(r, "router"), TextOf(r, "appdevice"), false, TextOf(r, "channel"))));
            return result;
        }

        public bool DaliGpExists(string module)
        {
            bool exists = Find("fblocks", r => Same(r["appdevice"], module) && TextOf(r, "lonmarkobject").StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase)) != null;
            daliGpCache[module] = exists;
            return exists;
        }

        public bool DaliGpExistsCache(string module) => daliGpCache.TryGetValue(module, out bool exists) ? exists : DaliGpExists(module);

        public StringCollection GetFuncBlocks(string module)
        {
            Module(module);
            return Strings(Copy("fblocks", r => Same(r["appdevice"], module)).AsEnumerable().Select(r => TextOf(r, "lonmarkobject")));
        }

        public int GetTypeIndex(string module, string funcBlock) => FunctionBlock(module, funcBlock).Field<int>("typeindex");

        private StringCollection Members(string module, string funcBlock, string kind)
        {
            FunctionBlock(module, funcBlock);
            return Strings(Copy("nvs", r => Same(r["appdevice"], module) && Same(r["lonmarkobject"], funcBlock) && Same(r["kind"], kind)).AsEnumerable().Select(r => TextOf(r, "name")));
        }

        public StringCollection GetNVs(string module, string funcBlock) => Members(module, funcBlock, "nv");

        public StringCollection GetCPs(string module, string funcBlock, bool includeInherited) => Members(module, funcBlock, "cp");

        // With an empty block and variable the device's own properties are returned.
        public IProperties GetNvProperties(string module, string funcBlock, string nv)
        {
            var props = new NvProperties();
            if (string.IsNullOrEmpty(funcBlock) && string.IsNullOrEmpty(nv))
            {
                DataRow m = Module(module);
                foreach (var c in new[] { ("ProgrammeID", "programid"), ("Template", "template"), ("Channel", "channel"), ("Subsystem", "subsystem"), ("Features", "features") })
                    props.Set(c.Item1, TextOf(m, c.Item2));
                return props;
            }
            DataRow r = Variable(module, funcBlock, nv) ?? throw NoSuchDevice("network variable " + module + "." + funcBlock + "." + nv);
            props.Set("Name", TextOf(r, "name"));
            props.Set("Type", TextOf(r, "nvtype"));
            props.Set("Formatted Value", TextOf(r, "value"));
            props.Set("Direction", TextOf(r, "name").StartsWith("nvi", StringComparison.OrdinalIgnoreCase) ? "Input" : "Output");
            return props;
        }

        public string GetNVValue(string module, string funcBlock, string nv)
        {
            Module(module);
            DataRow r = Variable(module, funcBlock, nv) ?? throw NoSuchDevice("network variable " + module + "." + funcBlock + "." + nv);
            return TextOf(r, "value");
        }

        private void Write(string module, string funcBlock, string name, string kind, string value)
        {
            lock (ds)
            {
                Module(module);
                DataRow r = Variable(module, funcBlock, name);
                if (r == null) TableNamed("nvs").Rows.Add(module, funcBlock ?? "", name, kind, "", value);
                else r["value"] = value;
                TableNamed("nvs").AcceptChanges();
            }
        }

        // A value written to a bound hub reaches every target bound to it, a target bound as a whole block on its
        // input of the hub variable's type; an input echoes to the block's matching output.
        public void SetNetworkVariable(string module, string funcBlock, string nv, string value)
        {
            lock (ds)
            {
                WriteInput(module, funcBlock, nv, value);
                string type = TextOf(Variable(module, funcBlock, nv), "nvtype");
                foreach (DataRow b in Copy("bindings", r => Same(r["hub_device"], module) && Same(r["hub_fb"], funcBlock) && Same(r["hub_nv"], nv)).Rows)
                {
                    string target = TextOf(b, "target_nv");
                    if (string.IsNullOrEmpty(target))
                        target = Find("nvs", r => Same(r["appdevice"], TextOf(b, "target_device")) && Same(r["lonmarkobject"], TextOf(b, "target_fb"))
                            && TextOf(r, "name").StartsWith("nvi", StringComparison.OrdinalIgnoreCase) && Same(r["nvtype"], type))?["name"] as string;
                    if (!string.IsNullOrEmpty(target) && Variable(TextOf(b, "target_device"), TextOf(b, "target_fb"), target) != null)
                        WriteInput(TextOf(b, "target_device"), TextOf(b, "target_fb"), target, value);
                }
            }
        }

        private void WriteInput(string module, string funcBlock, string nv, string value)
        {
            Write(module, funcBlock, nv, "nv", value);
            if (nv.StartsWith("nvi", StringComparison.OrdinalIgnoreCase) && Variable(module, funcBlock, "nvo" + nv.Substring(3)) != null)
                Write(module, funcBlock, "nvo" + nv.Substring(3), "nv", value);
        }

        public void SetConfigProperty(string module, string funcBlock, string cp, string value) => Write(module, funcBlock, cp, "cp", value);

        public void SetConfigPropertyEx(string module, string funcBlock, string nv, string cp, string value)
        {
            if (!string.IsNullOrEmpty(funcBlock)) FunctionBlock(module, funcBlock);
            CheckFormat(module, funcBlock, cp, value);
            Write(module, funcBlock, cp, "cp", value);
        }

        // A switch-typed property takes "<level> <0|1>"; other text is refused as LNS #40.
        private void CheckFormat(string module, string funcBlock, string cp, string value)
        {
            string type = Variable(module, funcBlock, cp) is DataRow r ? TextOf(r, "nvtype") : "";
            string[] parts = (value ?? "").Split(' ');
            if ((type == "SCPTdefOutput" || type == "SNVT_switch") && !(parts.Length == 2 && double.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _) && (parts[1] == "0" || parts[1] == "1")))
                throw new LnsException("LNS", 40, "Invalid value format " + value);
        }

        public void SetCPArray(string module, string funcBlock, string cp, StringCollection values, int[] indexes)
        {
            lock (ds)
            {
                var parts = (Variable(module, funcBlock, cp) is DataRow r ? TextOf(r, "value") ?? "" : "").Split('|').ToList();
                for (int i = 0; i < indexes.Length; i++)
                {
                    while (parts.Count <= indexes[i]) parts.Add("");
                    parts[indexes[i]] = values[i];
                }
                Write(module, funcBlock, cp, "cp", string.Join("|", parts));
            }
        }

        // Bindings: one row per hub/target pair; a target without a variable name binds the whole block.
        public void Bind(BindStructure bind)
        {
            lock (ds)
            {
                var hubs = bind.HubNvs.Cast<NetworkVariable>().ToList();
                var targets = bind.TargetNvs.Cast<NetworkVariable>().ToList();
                foreach (NetworkVariable nv in hubs.Concat(targets))
                    FunctionBlock(nv.DeviceName, nv.FbName);
                foreach (NetworkVariable h in hubs)
                    foreach (NetworkVariable t in targets)
                    {
                        DataRow row = Find("bindings", r => Same(r["hub_device"], h.DeviceName) && Same(r["hub_fb"], h.FbName) && Same(r["hub_nv"], h.NvName ?? "")
                            && Same(r["target_device"], t.DeviceName) && Same(r["target_fb"], t.FbName) && Same(r["target_nv"], t.NvName ?? ""));
                        if (bind.Unbind) row?.Delete();
                        else if (row == null)
                            TableNamed("bindings").Rows.Add(NextId("bindings", "binding_id"), h.DeviceName, h.FbName, h.NvName ?? "", t.DeviceName, t.FbName, t.NvName ?? "", bind.BindType ?? "");
                    }
                TableNamed("bindings").AcceptChanges();
            }
        }

        private static bool IsPoint(DataRow r, string side, string module, string funcBlock, string nv) =>
            Same(r[side + "_device"], module) && Same(r[side + "_fb"], funcBlock) && (string.IsNullOrEmpty(nv) || string.IsNullOrEmpty(r[side + "_nv"].ToString()) || Same(r[side + "_nv"], nv));

        private static string Point(DataRow r, string side) =>
            string.Join(".", new[] { TextOf(r, side + "_device"), TextOf(r, side + "_fb"), TextOf(r, side + "_nv") }.Where(s => !string.IsNullOrEmpty(s)));

        public bool IsBound(string module, string funcBlock, string nv) =>
            Find("bindings", r => IsPoint(r, "hub", module, funcBlock, nv) || IsPoint(r, "target", module, funcBlock, nv)) != null;

        public List<string> GetBoundPoints(string module, string funcBlock, string nv)
        {
            DataTable b = Copy("bindings");
            var targets = b.AsEnumerable().Where(r => IsPoint(r, "hub", module, funcBlock, nv)).Select(r => Point(r, "target"));
            var hubs = b.AsEnumerable().Where(r => IsPoint(r, "target", module, funcBlock, nv)).Select(r => Point(r, "hub"));
            return targets.Concat(hubs).Distinct().ToList();
        }

        public List<string> ReturnRelatedHubs(string module, string funcBlock, string nv) =>
            Copy("bindings", r => IsPoint(r, "target", module, funcBlock, nv)).AsEnumerable().Select(r => Point(r, "hub")).Distinct().ToList();

        // Returns {controller module, controller block} of the first hub of the given type bound to the block.
        public ArrayList GetGroupControllers(string module, string funcBlock, string nv, short typeIndex)
        {
            foreach (DataRow b in Copy("bindings", r => IsPoint(r, "target", module, funcBlock, nv)).Rows)
            {
                DataRow f = Find("fblocks", r => Same(r["appdevice"], TextOf(b, "hub_device")) && Same(r["lonmarkobject"], TextOf(b, "hub_fb")));
                if (f != null && f.Field<int>("typeindex") == typeIndex)
                    return new ArrayList { TextOf(b, "hub_device"), TextOf(b, "hub_fb") };
            }
            return new ArrayList();
        }

        public StringCollection GetMonitorSetNames() => Strings(Copy("monitorsets").AsEnumerable().Select(r => TextOf(r, "name")));

        public void AddNvPoint(string monitorSet, string module, string funcBlock, string nv)
        {
            lock (ds)
            {
                FunctionBlock(module, funcBlock);
                if (Find("monitorsets", r => Same(r["name"], monitorSet)) == null) TableNamed("monitorsets").Rows.Add(monitorSet, false, false);
                string point = monitorSet + "." + module + "." + funcBlock + "." + nv;
                if (Find("monitorpoints", r => Same(r["monitorset"], monitorSet) && Same(r["pointname"], point)) == null)
                    TableNamed("monitorpoints").Rows.Add(monitorSet, point, module, funcBlock, nv);
                ds.AcceptChanges();
            }
        }

        public StringCollection GetNvMonitorPointNames(string monitorSet) =>
            Strings(Copy("monitorpoints", r => Same(r["monitorset"], monitorSet)).AsEnumerable().Select(r => TextOf(r, "pointname")));

        public IProperties GetMonitorPointNvProperties(string monitorSet, string pointName)
        {
            DataRow p = Find("monitorpoints", r => Same(r["monitorset"], monitorSet) && Same(r["pointname"], pointName))
                ?? throw new LnsException("LNS", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice, "No monitor point " + pointName + " in " + monitorSet);
            return GetNvProperties(TextOf(p, "appdevice"), TextOf(p, "lonmarkobject"), TextOf(p, "nv"));
        }

        private void SetMonitorSet(string monitorSet, bool enabled, bool? poll)
        {
            lock (ds)
            {
                DataRow r = Find("monitorsets", x => Same(x["name"], monitorSet))
                    ?? throw new LnsException("LNS", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice, "No monitor set " + monitorSet);
                r["enabled"] = enabled;
                if (poll.HasValue) r["poll"] = poll.Value;
                TableNamed("monitorsets").AcceptChanges();
            }
        }

        public void EnableMonitorSet(string monitorSet, bool poll) => SetMonitorSet(monitorSet, true, poll);

        public void DisableMonitorSet(string monitorSet) => SetMonitorSet(monitorSet, false, null);

        public void RemoveNvPoint(string pointName, string monitorSet)
        {
            lock (ds)
            {
                DataRow p = Find("monitorpoints", r => Same(r["monitorset"], monitorSet) && Same(r["pointname"], pointName))
                    ?? throw new LnsException("LNS", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice, "No monitor point " + pointName + " in " + monitorSet);
                p.Delete();
                TableNamed("monitorpoints").AcceptChanges();
            }
        }

        // Database aggregator over the databases table (database_name, levels separated by ';').
        public int MAX_SERVER_KEYS => 1000;

        public string GetCurrentResourceViewer => currentDatabase ?? GetMasterDBName();

        public string GetMasterDBName() => GetDbAggregatorList().FirstOrDefault();

        public Dictionary<string, string> GetAllDatabases() => Copy("databases").AsEnumerable().ToDictionary(r => TextOf(r, "database_name"), r => TextOf(r, "levels"));

        public List<string> CheckForDuplicates()
        {
            var levels = Copy("databases").AsEnumerable().SelectMany(r => (TextOf(r, "levels") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            return GetDbAggregatorList().Concat(levels).GroupBy(s => s.Trim(), StringComparer.OrdinalIgnoreCase).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
        }

        public void SetCurrentDataServerFromLevelName(string levelName)
        {
            DataRow r = Find("databases", x => (TextOf(x, "levels") ?? "").Split(';').Contains(levelName, StringComparer.OrdinalIgnoreCase));
            if (r != null) currentDatabase = TextOf(r, "database_name");
        }

        // Emergency test controller: enhanced emergencies per module, status read from the sensor blocks.
        public bool GetModuleEnabled(string module) => Module(module).Field<bool>("em_enabled");

        public void SetModuleEnabled(string module, bool enabled)
        {
            lock (ds)
            {
                Module(module)["em_enabled"] = enabled;
                TableNamed("modules").AcceptChanges();
            }
        }

        public DataTable GetModuleStatus(string module, byte sensor)
        {
            string block = "Emergency Sensor " + (sensor + 1);
            FunctionBlock(module, block);
            DataTable result = Copy("nvs", r => Same(r["appdevice"], module) && Same(r["lonmarkobject"], block));
            result.TableName = "emstatus";
            return result;
        }
    }
}
