// Stand-in for the project server's data server: project tree, users, event log, runtime, emergency, rules and zones tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvanix.ZMC.Server;

namespace ProjectServer
{
    public partial class ProjectHost
    {
        public string GetProjectKey() => GetKeyValue("ProjectKey");

        public string GetHeatMapDbConnectionString() =>
            "Data Source=" + (string.IsNullOrEmpty(GetKeyValue(ProjectSettings.CONST_HeatmapServerKey)) ? SQLServer : GetKeyValue(ProjectSettings.CONST_HeatmapServerKey)) + ";Integrated Security=True";

        public bool IsSql2019OrBetter() => KeyInt("SQLServerVersion", 0) >= 15;

        public bool CheckDatabaseExists(string connectionString, string databaseName) =>
            GetHeatMapDBList().Concat(Copy("databases").AsEnumerable().Select(r => TextOf(r, "database_name"))).Contains(databaseName, StringComparer.OrdinalIgnoreCase);

        public DataTable GetProjectRoot() => Copy("projecttree", r => r.IsNull("parent"));

        public DataTable GetProjectNode(string projectTreeId) => Copy("projecttree", r => Same(r["projecttree_id"], projectTreeId));

        public DataTable GetProjectNodeChildren(DataTable parent)
        {
            string id = parent.Rows[0]["projecttree_id"].ToString();
            return Copy("projecttree", r => Same(r["parent"], id));
        }

        public DataTable GetProjectControllers(int projectTreeId) => Copy("controllers", r => r.Field<int>("projecttree_id") == projectTreeId);

        public DataTable GetFloors() => Copy("projecttree", r => r.Field<int>("nodetype") == 2);

        public DataTable GetAllowedFloors()
        {
            return Copy("users").DefaultView.ToTable("allowedfloors", false, "username", "allowedfloors");
        }

        public void UpdateProjectItem(DataTable items)
        {
            lock (ds)
            {
                foreach (DataRow src in items.Rows)
                {
                    DataRow dst = Find("projecttree", r => r["projecttree_id"].Equals(src["projecttree_id"]));
                    if (dst == null) continue;
                    foreach (DataColumn c in items.Columns)
                        if (c.ColumnName != "projecttree_id" && dst.Table.Columns.Contains(c.ColumnName))
                            dst[c.ColumnName] = src[c];
                }
                TableNamed("projecttree").AcceptChanges();
            }
        }

        public DataSet GetProjectManagementInfo()
        {
            var result = new DataSet("ProjectManagement");
            result.Tables.Add(Copy("dbo.tb_projects"));
            return result;
        }

        public void SetProjectManagementInfo(DataSet info) => Replace("dbo.tb_projects", info.Tables["dbo.tb_projects"]);

        public DataSet GetUserData()
        {
            var result = new DataSet("Users");
            result.Tables.Add(Copy("users"));
            return result;
        }

        public void SetUserData(DataSet users) => Replace("users", users.Tables[0]);

        DataTable IDataServer.GetLicenses() => Copy("licenses");

        public void SetLicenses(DataTable licenses) => Replace("licenses", licenses);

        public DataTable GetDbChannels() => Copy("dbchannels");

        public void SetDbChannels(DataTable channels) => Replace("dbchannels", channels);

        public DataTable GetEventLog()
        {
            var result = new DataTable("eventlog");
            foreach (var c in new[] { ("id", typeof(int)), ("category", typeof(int)), ("date", typeof(DateTime)), ("title", typeof(string)), ("message", typeof(string)), ("type", typeof(int)), ("device", typeof(string)), ("alarm", typeof(bool)) })
                result.Columns.Add(c.Item1, c.Item2);
            foreach (DataRow r in Copy("eventlog").Rows)
                result.Rows.Add(r["eventlog_id"], r["category"], r["logtime"], r["action"], r["text"], r["level"], r["realDevice"], r["alarm"]);
            return result;
        }

        public DataTable GetFailures(string failureType)
        {
            DataTable result = Copy("failures", r => Same(r["failuretype"], failureType));
            result.TableName = failureType;
            return result;
        }

        public DataTable GetTimingSchedule() => Copy("timing");

        public void SetTimingSchedule(DataTable schedule) => Replace("timing", schedule);

        public DataTable GetActionButtons() => Copy("actionbuttons");

        public void AddEventLogEntry(int category, int objectId, string action, string text, int level, bool alarm)
        {
            lock (ds)
            {
                string realDevice = category == (int)DataServer.EventLogItemCategory.EmergencyTest ? text : "";
                TableNamed("eventlog").Rows.Add(NextId("eventlog", "eventlog_id"), category, objectId, action, text, realDevice, level, alarm, DateTime.Now);
                TableNamed("eventlog").AcceptChanges();
            }
        }

        public void UpdateEMTestResultTextInEventlog(string oldText, string newText)
        {
            lock (ds)
            {
                foreach (DataRow r in TableNamed("eventlog").Rows)
                    if (r.Field<int>("category") == (int)DataServer.EventLogItemCategory.EmergencyTest && TextOf(r, "action") != null && TextOf(r, "action").Contains(oldText))
                        r["action"] = TextOf(r, "action").Replace(oldText, newText);
                TableNamed("eventlog").AcceptChanges();
            }
        }

        public DataTable GetRunTimeData() => Copy("runtime");

        public DataTable GetRunTimeData(int floorId) => Copy("runtime", r => r.Field<int>("floor_id") == floorId);

        public DataTable GetRunTimeDataExt() => Copy("runtimeext");

        public DataTable GetRunTimeDataExt(int floorId)
        {
            var ids = new HashSet<int>(GetRunTimeData(floorId).AsEnumerable().Select(r => r.Field<int>("runtime_id")));
            return Copy("runtimeext", r => ids.Contains(r.Field<int>("runtime_id")));
        }

        public void DeleteRuntimeDataExt(List<int> ids)
        {
            lock (ds)
            {
                foreach (DataRow r in TableNamed("runtimeext").Rows.Cast<DataRow>().Where(r => ids.Contains(r.Field<int>("id"))).ToList())
                    r.Delete();
                TableNamed("runtimeext").AcceptChanges();
            }
        }

        public void LogOffsetUpdate(int floorId, string device, string pointset, int oldOffset, int newOffset)
        {
            lock (ds)
            {
                TableNamed("offsetlog").Rows.Add(floorId, device, pointset, oldOffset, newOffset, DateTime.Now);
                TableNamed("offsetlog").AcceptChanges();
            }
        }

        public void UpdateCeilingLevels(string module, string levels)
        {
            lock (ds)
            {
                DataRow r = Find("ceilinglevels", x => Same(x["appdevice"], module));
                if (r == null) TableNamed("ceilinglevels").Rows.Add(module, levels);
                else r["levels"] = levels;
                TableNamed("ceilinglevels").AcceptChanges();
            }
        }

        public DataTable GetLampTypes() => Copy("lamptypes");

        public DataTable GetRuntimePeriods() => Copy("runtimeperiods");

        public DataTable GetRuntimePeriodical() => Copy("runtimeperiodical");

        // Battery failure: one row per module, columns battery/subsystem/appdevice/lonmarkobject/description 1..64.
        public DataTable GetBatteryFailure() => Copy("batteryfailure");

        public void SetBatteryFailure(DataTable changes)
        {
            lock (ds)
            {
                foreach (DataRow src in changes.Rows)
                {
                    if (src.RowState == DataRowState.Deleted) continue;
                    DataRow dst = Find("batteryfailure", r => Same(r["appdevice"], TextOf(src, "appdevice")));
                    if (dst == null) { dst = TableNamed("batteryfailure").NewRow(); TableNamed("batteryfailure").Rows.Add(dst); }
                    foreach (DataColumn c in changes.Columns)
                        if (dst.Table.Columns.Contains(c.ColumnName)) dst[c.ColumnName] = src.IsNull(c) && c.DataType == typeof(string) ? "" : src[c];
                }
                TableNamed("batteryfailure").AcceptChanges();
            }
        }

        private static string SensorNo(string funcBlock) => new string(funcBlock.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());

        public string GetBatteryFailureDescription(string module, string funcBlock)
        {
            DataRow r = Find("batteryfailure", x => Same(x["appdevice"], module));
            string column = "description" + SensorNo(funcBlock);
            return r == null || !r.Table.Columns.Contains(column) ? "" : TextOf(r, column) ?? "";
        }

        public void UpdateDescInBatteryFailure(string module, string funcBlock, string description)
        {
            lock (ds)
            {
                DataRow r = Find("batteryfailure", x => Same(x["appdevice"], module));
                string column = "description" + SensorNo(funcBlock);
                if (r == null || !r.Table.Columns.Contains(column)) return;
                r[column] = description;
                TableNamed("batteryfailure").AcceptChanges();
            }
        }

        // Emergency devices and test results.
        public DataTable GetAllEmergencyDevices() => Copy("emergencydevices");

        public DataTable GetEmergencyDeviceByName(string module, string deviceName) =>
            Copy("emergencydevices", r => Same(r["module"], module) && Same(r["device_name"], deviceName));

        public DataTable GetEmergencyDeviceByShortAddress(string module, byte shortAddress) =>
            Copy("emergencydevices", r => Same(r["module"], module) && !r.IsNull("dali_short_address") && r.Field<int>("dali_short_address") == shortAddress);

        public DataTable GetEmergencyDeviceByType(EmergencyDeviceType type) =>
            Copy("emergencydevices", r => !r.IsNull("device_type") && r.Field<int>("device_type") == (int)type);

        public int InsertEmergencyDevice(EmergencyDeviceType type, string module, string device_name, string description = null, string associated_lamp_module = null,
            string associated_lamp_name = null, string raw_daliaddress = null, int? dali_short_address = null)
        {
            lock (ds)
            {
                int id = NextId("emergencydevices", "em_device_id");
                TableNamed("emergencydevices").Rows.Add(id, (int)type, module, device_name, description ?? device_name, associated_lamp_module, associated_lamp_name,
                    raw_daliaddress, (object)dali_short_address ?? DBNull.Value);
                TableNamed("emergencydevices").AcceptChanges();
                return id;
            }
        }

        public void UpdateEmergencyDevice(int em_device_id, EmergencyDeviceType type, string module, string device_name, string description = null, string associated_lamp_module = null,
            string associated_lamp_name = null, string raw_daliaddress = null, int? dali_short_address = null)
        {
            lock (ds)
            {
                DataRow r = Find("emergencydevices", x => x.Field<int>("em_device_id") == em_device_id);
                if (r == null) throw new ArgumentException("No emergency device with id " + em_device_id);
                r["device_type"] = (int)type;
                r["module"] = module;
                r["device_name"] = device_name;
                if (description != null) r["description"] = description;
                if (associated_lamp_module != null) r["associated_lamp_module"] = associated_lamp_module;
                if (associated_lamp_name != null) r["associated_lamp_name"] = associated_lamp_name;
                if (raw_daliaddress != null) r["raw_daliaddress"] = raw_daliaddress;
                if (dali_short_address != null) r["dali_short_address"] = dali_short_address.Value;
                TableNamed("emergencydevices").AcceptChanges();
            }
        }

        public void DeleteEmergencyDevice(int em_device_id)
        {
            lock (ds)
            {
                Find("emergencydevices", x => x.Field<int>("em_device_id") == em_device_id)?.Delete();
                TableNamed("emergencydevices").AcceptChanges();
            }
        }

        public DataTable GetEMModuleSummary()
        {
            var result = new DataTable("emmodulesummary");
            result.Columns.Add("module", typeof(string));
            result.Columns.Add("ENHANCED_CONFIGURED", typeof(int));
            DataTable devices = GetEmergencyDeviceByType(EmergencyDeviceType.EmergencySensor);
            foreach (DataRow m in Copy("modules").Rows)
                result.Rows.Add(TextOf(m, "appdevice"), m.Field<bool>("em_enabled") ? devices.AsEnumerable().Count(d => Same(d["module"], TextOf(m, "appdevice"))) + 1 : 0);
            return result;
        }

        public DataTable GetEMTestResultsForModules(string[] modules) => Copy("emtestresults", r => modules.Contains(TextOf(r, "MODULE"), StringComparer.OrdinalIgnoreCase));

        public DataTable GetEmergencyTestResultsForModules(string[] modules) => Copy("emergencytestresults", r => modules.Contains(TextOf(r, "MODULE"), StringComparer.OrdinalIgnoreCase));

        public DataTable GetEmTestLogDetailFrmEventLog(string device)
        {
            DataTable log = Copy("eventlog", r => r.Field<int>("category") == (int)DataServer.EventLogItemCategory.EmergencyTest
                && (TextOf(r, "realDevice") ?? "").Contains(".") && (string.IsNullOrEmpty(device) || TextOf(r, "realDevice").StartsWith(device + ".", StringComparison.OrdinalIgnoreCase)));
            return log.DefaultView.ToTable("emtesteventlog", false, "eventlog_id", "realDevice", "action", "logtime");
        }

        public DataTable GetEmTestLogDetail(string device, string funcBlock) =>
            Copy("emtestlog", r => (string.IsNullOrEmpty(device) || Same(r["Device"], device)) && (string.IsNullOrEmpty(funcBlock) || Same(r["FuncBlock"], funcBlock)));

        public void UpdateEmergencyTestLogDetail(int eventLogId, string device, string funcBlock, ObjectEmTestResult result)
        {
            lock (ds)
            {
                DataRow r = Find("emtestlog", x => x.Field<int>("EventLogID") == eventLogId && Same(x["Device"], device) && Same(x["FuncBlock"], funcBlock));
                if (r == null) TableNamed("emtestlog").Rows.Add(eventLogId, device, funcBlock, (short)result);
                else r["Result"] = (short)result;
                DataRow legacy = Find("emergencytestresults", x => Same(x["MODULE"], device) && Same(x["DEVICE_NAME"], funcBlock));
                if (legacy == null) TableNamed("emergencytestresults").Rows.Add(device, funcBlock, (short)result);
                else legacy["test_status"] = (short)result;
                ds.AcceptChanges();
            }
        }

        // Output rules.
        public List<OutputRule_Rule> GetAllOutputRules() =>
            Copy("outputrules").AsEnumerable().Select(r => new OutputRule_Rule { Id = r.Field<int>("id"), Name = TextOf(r, "name") }).ToList();

        public List<Tuple<string, string>> GetOutputRulesByModules(List<string> modules)
        {
            var names = GetAllOutputRules().ToDictionary(r => r.Id, r => r.Name);
            return Copy("outputrulefbs", r => modules.Contains(TextOf(r, "device"), StringComparer.OrdinalIgnoreCase) && names.ContainsKey(r.Field<int>("rule_id")))
                .AsEnumerable().Select(r => Tuple.Create(TextOf(r, "device") + "." + TextOf(r, "fb"), names[r.Field<int>("rule_id")])).ToList();
        }

        public void InsertOrUpdateOutputRuleFB(string device, string funcBlock, int ruleId)
        {
            lock (ds)
            {
                DataRow r = Find("outputrulefbs", x => Same(x["device"], device) && Same(x["fb"], funcBlock));
                if (ruleId < 0) r?.Delete();
                else if (r == null) TableNamed("outputrulefbs").Rows.Add(device, funcBlock, ruleId);
                else r["rule_id"] = ruleId;
                TableNamed("outputrulefbs").AcceptChanges();
            }
        }

        public int InsertOutputRule(string name)
        {
            lock (ds)
            {
                int id = NextId("outputrules", "id");
                TableNamed("outputrules").Rows.Add(id, name);
                TableNamed("outputrules").AcceptChanges();
                return id;
            }
        }

        public void DeleteOutputRule(int ruleId)
        {
            lock (ds)
            {
                foreach (var t in new[] { ("outputrules", "id"), ("outputruleattrs", "rule_id"), ("outputrulefbs", "rule_id") })
                    foreach (DataRow r in TableNamed(t.Item1).Rows.Cast<DataRow>().Where(x => x.Field<int>(t.Item2) == ruleId).ToList())
                        r.Delete();
                ds.AcceptChanges();
            }
        }

        public void SetOutputRuleAttribute(int ruleId, string name, string value)
        {
            lock (ds)
            {
                DataRow r = Find("outputruleattrs", x => x.Field<int>("rule_id") == ruleId && Same(x["name"], name));
                if (r == null) TableNamed("outputruleattrs").Rows.Add(ruleId, name, value);
                else r["value"] = value;
                TableNamed("outputruleattrs").AcceptChanges();
            }
        }

        public DataTable GetOutputRuleAttributes(int ruleId) => Copy("outputruleattrs", r => r.Field<int>("rule_id") == ruleId);

        // Summary alarm zones.
        public DataTable GetSummaryAlarmZones(bool runtimeZonesOnly = false) => Copy("alarmzones", r => !runtimeZonesOnly || r.Field<bool>("Is_Runtime_Zone"));

        public int InsertSummaryAlarmZones(string name, bool isRuntimeZone = false)
        {
            lock (ds)
            {
                int id = NextId("alarmzones", "SAZ_Id");
                TableNamed("alarmzones").Rows.Add(id, name, isRuntimeZone);
                TableNamed("alarmzones").AcceptChanges();
                return id;
            }
        }

        public void UpdateSummaryAlarmZonesModules(SummaryAlarmZoneModule module)
        {
            lock (ds)
            {
                DataRow r = Find("alarmzonemodules", x => x.Field<int>("SAZ_Id") == module.ZoneId && Same(x["Module"], module.Module));
                if (r == null) TableNamed("alarmzonemodules").Rows.Add(module.ZoneId, module.Module, module.LampMask, module.SensorMask, module.SwitchMask);
                else { r["LampMask"] = module.LampMask; r["SensorMask"] = module.SensorMask; r["SwitchMask"] = module.SwitchMask; }
                TableNamed("alarmzonemodules").AcceptChanges();
            }
        }

        public void DeleteSummaryAlarmZone(int zoneId)
        {
            lock (ds)
            {
                foreach (var t in new[] { "alarmzones", "alarmzonemodules" })
                    foreach (DataRow r in TableNamed(t).Rows.Cast<DataRow>().Where(x => x.Field<int>("SAZ_Id") == zoneId).ToList())
                        r.Delete();
                ds.AcceptChanges();
            }
        }

        public DataTable GetSummaryAlarmZoneModules()
        {
            var result = new DataTable("summaryalarmzonemodules");
            result.Columns.Add("SAZ_Id", typeof(int));
            result.Columns.Add("Name", typeof(string));
            result.Columns.Add("Is_Runtime_Zone", typeof(bool));
            result.Columns.Add("Module", typeof(string));
            var zones = Copy("alarmzones").AsEnumerable().ToDictionary(z => z.Field<int>("SAZ_Id"));
            foreach (DataRow m in Copy("alarmzonemodules").Rows)
                if (zones.TryGetValue(m.Field<int>("SAZ_Id"), out DataRow z))
                    result.Rows.Add(z["SAZ_Id"], z["name"], !z.IsNull("Is_Runtime_Zone") && z.Field<bool>("Is_Runtime_Zone"), m["Module"]);
            return result;
        }

        // Commissioning tables.
        public DataTable GetMileStones() => Copy("milestones");

        public void SaveMileStones(DataTable milestones) => Replace("milestones", milestones);

        public DataTable GetSnags() => Copy("snags");

        public void SaveSnags(DataTable snags) => Replace("snags", snags);

        public DataTable GetAddressing() => Copy("addressing");

        public void UpdateAddressing(DataTable rows)
        {
            lock (ds)
            {
                foreach (DataRow src in rows.Rows)
                {
                    if (src.RowState == DataRowState.Deleted) continue;
                    DataRow dst = Find("addressing", r => Same(r["appdevice"], TextOf(src, "appdevice")) && Same(r["lonmarkobject"], TextOf(src, "lonmarkobject")));
                    if (dst == null) { dst = TableNamed("addressing").NewRow(); TableNamed("addressing").Rows.Add(dst); }
                    foreach (DataColumn c in rows.Columns)
                        if (dst.Table.Columns.Contains(c.ColumnName)) dst[c.ColumnName] = src[c];
                }
                TableNamed("addressing").AcceptChanges();
            }
        }

        public DataTable GenerateBACnetPointsReport()
        {
            var result = new DataTable("bacnetpoints");
            foreach (string c in new[] { "point_name", "object_type", "instance", "appdevice", "lonmarkobject", "nv" })
                result.Columns.Add(c, c == "instance" ? typeof(int) : typeof(string));
            int instance = 1;
            foreach (DataRow r in Copy("nvs", x => Same(x["kind"], "nv") && !string.IsNullOrEmpty(TextOf(x, "lonmarkobject"))).Rows)
            {
                string type = TextOf(r, "nvtype") == "SNVT_switch" || TextOf(r, "nvtype") == "SNVT_occupancy" ? "BinaryValue" : "AnalogValue";
                result.Rows.Add(TextOf(r, "appdevice") + "." + TextOf(r, "lonmarkobject") + "." + TextOf(r, "name"), type, instance++, TextOf(r, "appdevice"), TextOf(r, "lonmarkobject"), TextOf(r, "name"));
            }
            return result;
        }

        public void InitialiseLEDCompensation(string appDevice, DateTime start)
        {
            lock (ds)
            {
                DataRow r = Find("ledcompensation", x => Same(x["appdevice"], appDevice));
                if (r == null) TableNamed("ledcompensation").Rows.Add(appDevice, start);
                else r["start"] = start;
                TableNamed("ledcompensation").AcceptChanges();
            }
        }

        public DataTable GetLuxSensorTypes() => Copy("luxsensortypes");

        public void SaveLuxSensorTypes(DataTable types) => Replace("luxsensortypes", types);

        public string TestHeatmapApiKey(string apiKey)
        {
            string serverKey = GetKeyValue(ProjectSettings.CONST_HeatmapServerKey);
            if (string.IsNullOrWhiteSpace(apiKey)) return "No API key was given.";
            if (string.IsNullOrEmpty(serverKey)) return "The project server has no heatmap server key to check the API key against.";
            return string.Equals(apiKey.Trim(), serverKey, StringComparison.Ordinal) ? null : "The API key was refused by the heatmap server.";
        }

        public DataTable GetMergeAlerts() => Copy("mergealerts");

        public void InsertMergeAlert(string mergeFile, string device, string alert)
        {
            lock (ds)
            {
                TableNamed("mergealerts").Rows.Add(NextId("mergealerts", "id"), mergeFile, device, alert, DateTime.Now);
                TableNamed("mergealerts").AcceptChanges();
            }
        }

        public void DeleteMergeAlert(int id)
        {
            lock (ds)
            {
                Find("mergealerts", x => x.Field<int>("id") == id)?.Delete();
                TableNamed("mergealerts").AcceptChanges();
            }
        }
    }
}
