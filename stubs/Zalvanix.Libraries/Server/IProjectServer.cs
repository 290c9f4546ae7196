// Stand-in for the project server's remoting contract (the well-known "Project" object).
using System;
using System.Collections.Generic;
using System.Data;
using LightscapeDbAggregator.Aggregator;
using Zalvanix.ZMC.Client.clientPortal;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Heatmapping;

namespace Zalvanix.ZMC.Server
{
    public interface IProjectServer
    {
        string GetProjectName();
        IDataServer GetDataServer();
        INetworkEngine GetNetworkEngine();
        IDbAggregator GetDbAggregator { get; }
        string GetKeyValue(string key);
        void SetKeyValue(string key, string value);
        bool IsLicenseValid(LicenseTypes license);
        List<License> GetLicenses();
        void SetLicenses(List<License> licenses);
        EMailSettings GetEMailSettings();
        void SetEmailSettings(EMailSettings settings);
        IEMTestController EMTestController { get; }
        TimingOverride TimingOverride { get; set; }
        string BackupProjectDatabase(string folder);
        int NSSPingFrequency { get; set; }
        string NSSWebsiteAddress { get; set; }
        string ProjectGUID { get; set; }
        void SendNSSSystemPing(bool manual);
        string SQLMasterConnection { get; }
        string SQLServer { get; }
        void ShutdownServer();

        ClientPortalProjectViewModel GetClientPortalProject();
        ClientPortalProjectViewModel GetClientPortalProjectFromServer();
        List<ClientPortalProject> GetAvailableProjects();
        bool ClientPortalProjectContainsDatabase(ClientPortalProject project);
        bool SynchroniseWithProject(ClientPortalProject project, DataSet projectManagement, DataTable floors, bool isCommissioningModule);
        PortalConnectionResult ReconnectToProject(ClientPortalProjectViewModel project, bool isCommissioningModule);
        void ClearClientPortalSettings();
        string GetClientPortalConnectionStatus();

        List<string> GetHeatMapDBList();
        string PerformHeatMapBackup(string folder, List<string> databases);
        Tuple<string, string> GetSqlBackupFileNames(string backupFile);
        string PerformHeatMapRestore(string backupFile, string databaseName, string newDatabaseName);
        SensorSlice[] StartHeatmapQuery(Guid queryKey, List<(string ModuleId, int ChannelId, int SensorId)> sensorKeys, DateTime startUtc, uint sliceBlocks, uint noSlices);
        SensorSlice[] ContinueHeatmapQuery(Guid queryKey);

        DataTable GetResourceDetails();
        byte[] GetResourceFile(string name);
        bool LockResource(string name, string machine);
        void UnlockResource(string name, string machine);
        void PutResourceFile(string name, byte[] data, string machine);
    }

    public interface IEMTestController
    {
        bool GetModuleEnabled(string module);
        void SetModuleEnabled(string module, bool enabled);
        DataTable GetModuleStatus(string module, byte sensor);
    }
}
