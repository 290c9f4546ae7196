// Stands in for the maker's Zalvanix.ZMC.Global.ResourceInterface (drawings and pictures checked out/in through the project server into the local resource folder).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Global
{
    /// <summary>
    /// Mirrors server resources into a local folder, recording versions as name-tab-version lines
    /// in resources.ver. GetLatestVersion fetches a listed name, plus a .dbf's .xml, if the local
    /// file is missing, or its recorded version differs and this machine lacks the lock. Check-out
    /// locks, remembers the name and machine and refreshes the copy; check-in uploads only pairs
    /// remembered here, records the new version, then unlocks; Dispose unlocks the pairs left. The
    /// find methods and GetFloorXmlInfo reload details, update each distinct non-empty floor and
    /// read the dtInsert rows of its .xml.
    /// </summary>
    public class ResourceInterface : IDisposable
    {
        private readonly IProjectServer projectServer;
        private readonly string localFolder;
        private readonly List<(string Name, string Machine)> checkedOut = new List<(string, string)>();
        private DataTable details;

        public static string DefaultDrive { get; set; } = Path.DirectorySeparatorChar == '\\'
            ? "C:\\"
            : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/";

        public ResourceInterface(IProjectServer projectServer)
        {
            this.projectServer = projectServer;
            // The client joins this folder with '\\'; on Linux those become real folders (run the client with MONO_IOMAP=all).
            localFolder = (DefaultDrive + "Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\")
                .Replace('\\', Path.DirectorySeparatorChar);
        }

        public void GetDetailsFromServer()
        {
            details = projectServer.GetResourceDetails();
        }

        // Fetches the resource when the local copy is missing or older than the server's; a
        // ".dbf" name also brings its ".xml" drawing data.
        public void GetLatestVersion(string name)
        {
            if (details == null) GetDetailsFromServer();
            foreach (string resource in new[] { name, xmlName(name) }.Distinct())
            {
                DataRow row = findRow(resource);
                if (row == null) continue;
                string local = localFolder + resource;
                bool ownedHere = string.Equals(row["lockedby"].ToString(), Environment.MachineName, StringComparison.OrdinalIgnoreCase);
                if (File.Exists(local) && (ownedHere || localVersion(resource) == Convert.ToInt32(row["version"]))) continue;
                download(resource, Convert.ToInt32(row["version"]));
            }
        }

        public bool ResourceCheckOut(string name, string machine)
        {
            if (!projectServer.LockResource(name, machine)) return false;
            checkedOut.Add((name, machine));
            GetDetailsFromServer();
            DataRow row = findRow(name);
            if (row != null && localVersion(name) != Convert.ToInt32(row["version"])) download(name, Convert.ToInt32(row["version"]));
            return true;
        }

        public void ResourceCheckOutEx(string name, string machine)
        {
            if (!ResourceCheckOut(name, machine))
            {
                GetDetailsFromServer();
                string holder = findRow(name)?["lockedby"].ToString();
                throw new InvalidOperationException(string.Format("The resource {0} is checked out by {1}.", name, string.IsNullOrEmpty(holder) ? "another user" : holder));
            }
        }

        // Uploads the local copy of a resource checked out through this instance, then releases it.
        public void ResourceCheckIn(string name, string machine)
        {
            bool held = checkedOut.Remove((name, machine));
            string local = localFolder + name;
            if (held && File.Exists(local))
            {
                projectServer.PutResourceFile(name, File.ReadAllBytes(local), machine);
                GetDetailsFromServer();
                DataRow row = findRow(name);
                if (row != null) setLocalVersion(name, Convert.ToInt32(row["version"]));
            }
            projectServer.UnlockResource(name, machine);
        }

        public void ResourceCheckInEx(string name, string machine) => ResourceCheckIn(name, machine);

        public void UnlockResource(string name, string machine)
        {
            checkedOut.Remove((name, machine));
            projectServer.UnlockResource(name, machine);
        }

        public Dictionary<string, List<int>> FindDrawingsForEmDevice(IEnumerable<string> lampDbs, string moduleName, string funcBlockName)
        {
            var result = new Dictionary<string, List<int>>();
            foreach (var floor in readFloors(lampDbs))
            {
                var ids = floor.Value.Where(i => i.ModName == moduleName && i.FuncName == funcBlockName)
                    .Select(i => int.TryParse(i.Id, out int id) ? id : (int?)null).Where(id => id.HasValue).Select(id => id.Value).ToList();
                if (ids.Any()) result[floor.Key] = ids;
            }
            return result;
        }

        public Dictionary<string, string> FindDrawingsForLamp(IEnumerable<string> lampDbs, string moduleName, int lampIndexOrSA)
        {
            return findIndexed(lampDbs, moduleName, lampIndexOrSA, "LIGHTS");
        }

        public Dictionary<string, string> FindDrawingsForSwitchesOrSensors(IEnumerable<string> lampDbs, string moduleName, int lampIndexOrSA, bool isSwitch)
        {
            return findIndexed(lampDbs, moduleName, lampIndexOrSA, isSwitch ? "SWITCHES" : "PRESENCE");
        }

        public List<KeyValuePair<string, string>> FindDrawingsForDevices(IEnumerable<string> lampDbs, List<string> moduleNames)
        {
            return readFloors(lampDbs)
                .SelectMany(f => f.Value.Where(i => moduleNames.Contains(i.ModName)).Select(i => i.ModName).Distinct()
                    .Select(m => new KeyValuePair<string, string>(f.Key, m)))
                .ToList();
        }

        // Per floor, every inserted item as (ID, ModName, FuncName, layer).
        public Dictionary<string, List<(string, string, string, string)>> GetFloorXmlInfo(List<string> fileNames)
        {
            return readFloors(fileNames).ToDictionary(f => f.Key,
                f => f.Value.Select(i => (i.Id, i.ModName, i.FuncName, i.Layer)).ToList());
        }

        public void Dispose()
        {
            foreach (var (name, machine) in checkedOut.ToList())
                projectServer.UnlockResource(name, machine);
            checkedOut.Clear();
        }

        private Dictionary<string, string> findIndexed(IEnumerable<string> lampDbs, string moduleName, int index, string layer)
        {
            var result = new Dictionary<string, string>();
            foreach (var floor in readFloors(lampDbs))
            {
                var item = floor.Value.FirstOrDefault(i => i.ModName == moduleName && i.Layer == layer && getFirstInt(i.FuncName) == index);
                if (item.Id != null) result[floor.Key] = item.Id;
            }
            return result;
        }

        private IEnumerable<KeyValuePair<string, List<(string Id, string ModName, string FuncName, string Layer)>>> readFloors(IEnumerable<string> lampDbs)
        {
            GetDetailsFromServer();
            foreach (string lampDb in lampDbs.Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList())
            {
                GetLatestVersion(lampDb);
                string path = localFolder + xmlName(lampDb);
                if (!File.Exists(path)) continue;
                XDocument doc = XDocument.Load(path);
                var items = doc.Descendants().Where(e => e.Name.LocalName == "dtInsert")
                    .Select(e => (Id: field(e, "ID"), ModName: field(e, "ModName"), FuncName: field(e, "FuncName"), Layer: field(e, "layer")))
                    .ToList();
                yield return new KeyValuePair<string, List<(string, string, string, string)>>(lampDb, items);
            }
        }

        private static string field(XElement row, string name)
        {
            return row.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value.Trim() ?? "";
        }

        private static int? getFirstInt(string text)
        {
            string digits = new string((text ?? "").SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray());
            return int.TryParse(digits, out int value) ? value : (int?)null;
        }

        private static string xmlName(string name)
        {
            return name.EndsWith(".dbf", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) + ".xml" : name;
        }

        private DataRow findRow(string name)
        {
            return details?.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["name"].ToString(), name, StringComparison.OrdinalIgnoreCase));
        }

        private void download(string name, int version)
        {
            byte[] data = projectServer.GetResourceFile(name);
            if (data == null) return;
            string local = localFolder + name;
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllBytes(local, data);
            setLocalVersion(name, version);
        }

        private string versionFile => localFolder + "resources.ver";

        private Dictionary<string, int> readVersions()
        {
            var versions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(versionFile)) return versions;
            foreach (string line in File.ReadAllLines(versionFile))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && int.TryParse(parts[1], out int v)) versions[parts[0]] = v;
            }
            return versions;
        }

        private int localVersion(string name)
        {
            return File.Exists(localFolder + name) && readVersions().TryGetValue(name, out int v) ? v : -1;
        }

        private void setLocalVersion(string name, int version)
        {
            var versions = readVersions();
            versions[name] = version;
            Directory.CreateDirectory(Path.GetDirectoryName(versionFile));
            File.WriteAllLines(versionFile, versions.Select(v => v.Key + "\t" + v.Value));
        }
    }
}
