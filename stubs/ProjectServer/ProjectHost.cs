// Stand-in for the project server object: keys, licences, e-mail, portal, heatmap and resource files over an in-memory DataSet.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using LightscapeDbAggregator.Aggregator;
using Zalvanix.ZMC.Client.clientPortal;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Heatmapping;
using Zalvanix.ZMC.Server;

namespace ProjectServer
{
    public partial class ProjectHost : MarshalByRefObject, IProjectServer, IDataServer, INetworkEngine, IDbAggregator, IEMTestController
    {
        private readonly DataSet ds = new DataSet();
        private readonly string dataDir;

        public ProjectHost(string seedFile, string dataDir)
        {
            this.dataDir = dataDir;
            ds.ReadXml(seedFile, XmlReadMode.ReadSchema);
            foreach (DataColumn c in TableNamed("batteryfailure").Columns)
            {
                c.DefaultValue = "";
                foreach (DataRow r in TableNamed("batteryfailure").Rows)
                    if (r.IsNull(c)) r[c] = "";
            }
            var resources = new DataTable("resources");
            resources.Columns.Add("name", typeof(string));
            resources.Columns.Add("version", typeof(int));
            resources.Columns.Add("lockedby", typeof(string));
            if (Directory.Exists(dataDir))
                foreach (string f in Directory.GetFiles(dataDir))
                    resources.Rows.Add(Path.GetFileName(f), 1, "");
            ds.Tables.Add(resources);
            ds.AcceptChanges();
        }

        public override object InitializeLifetimeService() => null;

        private DataTable TableNamed(string name) => ds.Tables[name];

        private static string TextOf(DataRow r, string column) => r.IsNull(column) ? null : r[column].ToString();

        private static bool Same(object value, string text) => value != DBNull.Value && string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase);

        private DataTable Copy(string name, Func<DataRow, bool> where = null)
        {
            lock (ds)
            {
                DataTable src = TableNamed(name), result = src.Clone();
                foreach (DataRow r in src.Rows)
                    if (where == null || where(r))
                        result.ImportRow(r);
                result.AcceptChanges();
                return result;
            }
        }

        private void Replace(string name, DataTable rows)
        {
            lock (ds)
            {
                DataTable dst = TableNamed(name);
                dst.Rows.Clear();
                foreach (DataRow r in rows.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    DataRow n = dst.NewRow();
                    foreach (DataColumn c in dst.Columns)
                        if (rows.Columns.Contains(c.ColumnName)) n[c] = r[c.ColumnName];
                    // A new row gets the next key, as the database gives it.
                    if (dst.Columns.Contains("id") && n.IsNull("id")) n["id"] = NextId(name, "id");
                    dst.Rows.Add(n);
                }
                dst.AcceptChanges();
            }
        }

        private int NextId(string table, string column)
        {
            lock (ds)
                return TableNamed(table).Rows.Cast<DataRow>().Select(r => r.IsNull(column) ? 0 : Convert.ToInt32(r[column])).DefaultIfEmpty(0).Max() + 1;
        }

        private DataRow Find(string table, Func<DataRow, bool> where)
        {
            lock (ds)
                return TableNamed(table).Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).FirstOrDefault(where);
        }

        // Keys: one table behind IProjectServer.GetKeyValue and IDataServer.GetKeyValue.
        public string GetKeyValue(string key)
        {
            DataRow r = Find("keys", x => Same(x["name"], key));
            return r == null ? null : TextOf(r, "value");
        }

        public void SetKeyValue(string key, string value)
        {
            lock (ds)
            {
                DataRow r = Find("keys", x => Same(x["name"], key));
                if (r == null) TableNamed("keys").Rows.Add(key, value);
                else r["value"] = (object)value ?? DBNull.Value;
                TableNamed("keys").AcceptChanges();
            }
        }

        private int KeyInt(string key, int fallback) => int.TryParse(GetKeyValue(key), out int v) ? v : fallback;

        private bool KeyBool(string key) => bool.TryParse(GetKeyValue(key), out bool v) && v;

        public string GetProjectName() => GetKeyValue("ProjectName");

        public IDataServer GetDataServer() => this;

        public INetworkEngine GetNetworkEngine() => this;

        public IDbAggregator GetDbAggregator => TableNamed("databases").Rows.Count > 1 ? this : null;

        // No licence is ever valid on this server.
        public bool IsLicenseValid(LicenseTypes license) => false;

        public List<License> GetLicenses()
        {
            return Copy("licenses").AsEnumerable()
                .Select(r => new License(TextOf(r, "name"), TextOf(r, "licensekey")) { LicenseType = r.IsNull("licensetype") ? LicenseTypes.None : (LicenseTypes)r.Field<long>("licensetype") })
                .ToList();
        }

        public void SetLicenses(List<License> licenses)
        {
            lock (ds)
            {
                foreach (License l in licenses ?? new List<License>())
                {
                    DataRow r = Find("licenses", x => Same(x["name"], l.LicenseName));
                    if (r == null) TableNamed("licenses").Rows.Add(l.LicenseName, l.LicenseKey, (long)l.LicenseType);
                    else { r["licensekey"] = l.LicenseKey; r["licensetype"] = (long)l.LicenseType; }
                }
                TableNamed("licenses").AcceptChanges();
            }
        }

        public EMailSettings GetEMailSettings()
        {
            return new EMailSettings
            {
                From = GetKeyValue(ProjectSettings.EMAIL_SENDER) ?? "",
                Host = GetKeyValue(ProjectSettings.EMAIL_HOST) ?? "",
                Port = KeyInt(ProjectSettings.EMAIL_PORT, 0),
                UserName = GetKeyValue(ProjectSettings.EMAIL_USERNAME) ?? "",
                Password = GetKeyValue(ProjectSettings.EMAIL_PASSWORD) ?? "",
                EnableSsl = KeyBool(ProjectSettings.EMAIL_ENABLE_SSL),
                EmergencyReportsEmailAddresses = GetKeyValue(ProjectSettings.CONST_EmailAddressesEmergencyReports) ?? "",
                EmergencyReportsSubject = GetKeyValue(ProjectSettings.CONST_EmailSubjectEmergencyReports) ?? "",
                EmergencyReportsCoverLetter = GetKeyValue(ProjectSettings.CONST_EmailCoverLetterEmergencyReports) ?? ""
            };
        }

        public void SetEmailSettings(EMailSettings settings)
        {
            SetKeyValue(ProjectSettings.EMAIL_SENDER, settings.From);
            SetKeyValue(ProjectSettings.EMAIL_HOST, settings.Host);
            SetKeyValue(ProjectSettings.EMAIL_PORT, settings.Port.ToString());
            SetKeyValue(ProjectSettings.EMAIL_USERNAME, settings.UserName);
            SetKeyValue(ProjectSettings.EMAIL_PASSWORD, settings.Password);
            SetKeyValue(ProjectSettings.EMAIL_ENABLE_SSL, settings.EnableSsl ? "true" : "false");
        }

        public IEMTestController EMTestController => this;

        public TimingOverride TimingOverride
        {
            get => ReadTimingOverride();
            set
            {
                SetKeyValue("TimingOverrideEnabled", value.Enabled.ToString());
                SetKeyValue("TimingOverrideFrom", value.OverrideFrom.ToString("s"));
                SetKeyValue("TimingOverrideTo", value.OverrideTo.ToString("s"));
            }
        }

        private TimingOverride ReadTimingOverride() => new TimingOverride
        {
            Enabled = KeyBool("TimingOverrideEnabled"),
            OverrideFrom = DateTime.TryParse(GetKeyValue("TimingOverrideFrom"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime f) ? f : DateTime.MinValue,
            OverrideTo = DateTime.TryParse(GetKeyValue("TimingOverrideTo"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t) ? t : DateTime.MinValue
        };

        public int NSSPingFrequency { get => KeyInt("NSSPingFrequency", 0); set => SetKeyValue("NSSPingFrequency", value.ToString()); }

        public string NSSWebsiteAddress { get => GetKeyValue("NSSWebsiteAddress"); set => SetKeyValue("NSSWebsiteAddress", value); }

        public string ProjectGUID { get => GetKeyValue("ProjectGUID"); set => SetKeyValue("ProjectGUID", value); }

        public void SendNSSSystemPing(bool manual)
        {
            string address = NSSWebsiteAddress;
            string text = string.IsNullOrWhiteSpace(address) ? "Not sent: no website address is set" : "Sent to " + address + " for project " + ProjectGUID;
            AddEventLogEntry((int)DataServer.EventLogItemCategory.Other, 0, manual ? "NSS ping (manual)" : "NSS ping", text, 0, false);
        }

        public string BackupProjectDatabase(string folder)
        {
            string file = Path.Combine(folder, GetProjectName() + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml");
            lock (ds)
                ds.WriteXml(file, XmlWriteMode.WriteSchema);
            return "Project database written to " + file;
        }

        public string SQLServer => GetKeyValue("SQLServer");

        public string SQLMasterConnection => "Data Source=" + SQLServer + ";Initial Catalog=master;Integrated Security=True";

        public void ShutdownServer()
        {
            Console.WriteLine("Shutdown requested by a client.");
            Task.Delay(500).ContinueWith(t => Environment.Exit(0));
        }

        // Client portal: projects from the portalprojects table, the link held in Portal* keys.
        private ClientPortalProject ToPortalProject(DataRow r) =>
            new ClientPortalProject { Id = r.Field<int>("id"), Name = TextOf(r, "name"), Customer = TextOf(r, "customer") };

        public ClientPortalProjectViewModel GetClientPortalProject()
        {
            if (!int.TryParse(GetKeyValue("PortalProjectId"), out int id)) return null;
            DataRow r = Find("portalprojects", x => x.Field<int>("id") == id);
            if (r == null) return null;
            string db = GetKeyValue("PortalDatabaseName");
            return new ClientPortalProjectViewModel
            {
                ClientPortalProject = ToPortalProject(r),
                ClientPortalProjectDatabase = string.IsNullOrEmpty(db) ? null : new ClientPortalProjectDatabase { Id = id, DatabaseName = db, IsCommissioningModule = KeyBool("PortalCommissioning") }
            };
        }

        public ClientPortalProjectViewModel GetClientPortalProjectFromServer()
        {
            ClientPortalProjectViewModel model = GetClientPortalProject();
            if (model == null) return null;
            DataRow r = Find("portalprojects", x => x.Field<int>("id") == model.ClientPortalProject.Id);
            string db = TextOf(r, "database_name");
            model.ClientPortalProjectDatabase = string.IsNullOrEmpty(db) ? null : new ClientPortalProjectDatabase { Id = model.ClientPortalProject.Id, DatabaseName = db, IsCommissioningModule = KeyBool("PortalCommissioning") };
            return model;
        }

        public List<ClientPortalProject> GetAvailableProjects() => Copy("portalprojects").AsEnumerable().Select(ToPortalProject).ToList();

        public bool ClientPortalProjectContainsDatabase(ClientPortalProject project)
        {
            DataRow r = Find("portalprojects", x => x.Field<int>("id") == project.Id);
            return r != null && !string.IsNullOrEmpty(TextOf(r, "database_name"));
        }

        public bool SynchroniseWithProject(ClientPortalProject project, DataSet projectManagement, DataTable floors, bool isCommissioningModule)
        {
            lock (ds)
            {
                DataRow r = Find("portalprojects", x => x.Field<int>("id") == project.Id);
                if (r == null) return false;
                DataTable details = projectManagement?.Tables["dbo.tb_projects"];
                string db = details != null && details.Rows.Count > 0 ? TextOf(details.Rows[0], "database_name") : GetProjectName();
                r["database_name"] = db;
                TableNamed("portalprojects").AcceptChanges();
                SetKeyValue("PortalProjectId", project.Id.ToString());
                SetKeyValue("PortalDatabaseName", db);
                SetKeyValue("PortalCommissioning", isCommissioningModule.ToString());
                AddEventLogEntry((int)DataServer.EventLogItemCategory.Other, 0, "Client portal", "Synchronised " + db + " with " + project.Name + " (" + (floors?.Rows.Count ?? 0) + " floors)", 0, false);
                return true;
            }
        }

        public PortalConnectionResult ReconnectToProject(ClientPortalProjectViewModel project, bool isCommissioningModule)
        {
            if (project?.ClientPortalProject == null || Find("portalprojects", x => x.Field<int>("id") == project.ClientPortalProject.Id) == null)
                return PortalConnectionResult.ServerInvalidOrDown;
            SetKeyValue("PortalProjectId", project.ClientPortalProject.Id.ToString());
            SetKeyValue("PortalDatabaseName", project.ClientPortalProjectDatabase?.DatabaseName ?? "");
            SetKeyValue("PortalCommissioning", isCommissioningModule.ToString());
            return PortalConnectionResult.Connected;
        }

        public void ClearClientPortalSettings()
        {
            SetKeyValue("PortalProjectId", "");
            SetKeyValue("PortalDatabaseName", "");
            SetKeyValue("PortalCommissioning", "False");
        }

        public string GetClientPortalConnectionStatus()
        {
            ClientPortalProjectViewModel model = GetClientPortalProject();
            if (model == null) return "Not connected";
            return "Connected to " + model.ClientPortalProject.Name + (model.ClientPortalProjectDatabase == null ? "" : " (" + model.ClientPortalProjectDatabase.DatabaseName + ")");
        }

        // Heatmap databases: names in heatmapdbs, occupancy samples (one per occupied 20 s) in occupancy.
        public List<string> GetHeatMapDBList() => Copy("heatmapdbs").AsEnumerable().Select(r => TextOf(r, "name")).ToList();

        public string PerformHeatMapBackup(string folder, List<string> databases)
        {
            DataTable occupancy = Copy("occupancy");
            foreach (string db in databases)
            {
                string file = Path.Combine(folder, string.Format("{0}_{1:yyyy-MM-dd}.BAK", db.Trim(), DateTime.Now));
                var doc = new XElement("HeatmapBackup", new XAttribute("database", db.Trim()), new XAttribute("logicalName", db.Trim() + "_Data"),
                    occupancy.AsEnumerable().Select(r => new XElement("sample", new XAttribute("module", TextOf(r, "module")), new XAttribute("channel", r["channel"]),
                        new XAttribute("sensor", r["sensor"]), new XAttribute("time", r.Field<DateTime>("time")))));
                doc.Save(file);
            }
            return "Backed up " + databases.Count + " database(s) to " + folder;
        }

        public Tuple<string, string> GetSqlBackupFileNames(string backupFile)
        {
            XElement root = XElement.Load(backupFile);
            return Tuple.Create((string)root.Attribute("logicalName"), (string)root.Attribute("database"));
        }

        public string PerformHeatMapRestore(string backupFile, string databaseName, string newDatabaseName)
        {
            XElement root = XElement.Load(backupFile);
            lock (ds)
            {
                if (!GetHeatMapDBList().Contains(newDatabaseName, StringComparer.OrdinalIgnoreCase))
                    TableNamed("heatmapdbs").Rows.Add(newDatabaseName);
                TableNamed("heatmapdbs").AcceptChanges();
            }
            return "Restored " + databaseName + " as " + newDatabaseName + " (" + root.Elements("sample").Count() + " samples)";
        }

        public SensorSlice[] StartHeatmapQuery(Guid queryKey, List<(string ModuleId, int ChannelId, int SensorId)> sensorKeys, DateTime startUtc, uint sliceBlocks, uint noSlices)
        {
            var samples = Copy("occupancy").AsEnumerable()
                .Select(r => (m: TextOf(r, "module"), c: r.Field<int>("channel"), s: r.Field<int>("sensor"), t: DateTime.SpecifyKind(r.Field<DateTime>("time"), DateTimeKind.Utc)))
                .ToList();
            TimeSpan slice = TimeSpan.FromMinutes(5 * Math.Max(1u, sliceBlocks));
            var result = new List<SensorSlice>();
            for (int i = 0; i < noSlices; i++)
            {
                DateTime from = startUtc + TimeSpan.FromTicks(slice.Ticks * i), to = from + slice;
                foreach (var key in sensorKeys)
                    result.Add(new SensorSlice
                    {
                        ModuleId = key.ModuleId, ChannelId = key.ChannelId, SensorId = key.SensorId, StartTime = from,
                        Count = (uint)samples.Count(x => string.Equals(x.m, key.ModuleId, StringComparison.OrdinalIgnoreCase) && x.c == key.ChannelId && x.s == key.SensorId && x.t >= from && x.t < to)
                    });
            }
            return result.ToArray();
        }

        public SensorSlice[] ContinueHeatmapQuery(Guid queryKey) => new SensorSlice[0];

        // Resource files (drawings, lamp/group XML, pictures) kept in the data folder.
        private string ResourcePath(string name) => Path.Combine(dataDir, Path.GetFileName(name));

        private DataRow Resource(string name) =>
            Find("resources", x => Same(x["name"], name) || Same(Path.GetFileNameWithoutExtension(x["name"].ToString()), name));

        public DataTable GetResourceDetails() => Copy("resources");

        public byte[] GetResourceFile(string name)
        {
            lock (ds)
                return File.Exists(ResourcePath(name)) ? File.ReadAllBytes(ResourcePath(name)) : null;
        }

        public bool LockResource(string name, string machine)
        {
            lock (ds)
            {
                DataRow r = Resource(name);
                if (r == null) return false;
                string holder = TextOf(r, "lockedby");
                if (!string.IsNullOrEmpty(holder) && !string.Equals(holder, machine, StringComparison.OrdinalIgnoreCase)) return false;
                r["lockedby"] = machine;
                TableNamed("resources").AcceptChanges();
                return true;
            }
        }

        public void UnlockResource(string name, string machine)
        {
            lock (ds)
            {
                DataRow r = Resource(name);
                if (r != null && Same(r["lockedby"], machine)) r["lockedby"] = "";
                TableNamed("resources").AcceptChanges();
            }
        }

        public void PutResourceFile(string name, byte[] data, string machine)
        {
            lock (ds)
            {
                DataRow r = Resource(name);
                if (r != null && !string.IsNullOrEmpty(TextOf(r, "lockedby")) && !Same(r["lockedby"], machine))
                    throw new InvalidOperationException(name + " is checked out by " + TextOf(r, "lockedby"));
                Directory.CreateDirectory(dataDir);
                File.WriteAllBytes(ResourcePath(name), data);
                if (r == null) TableNamed("resources").Rows.Add(Path.GetFileName(name), 1, "");
                else r["version"] = r.Field<int>("version") + 1;
                TableNamed("resources").AcceptChanges();
            }
        }
    }
}
