// Stand-in for the project server's data server contract (project database access over remoting).
using System;
using System.Collections.Generic;
using System.Data;

namespace Zalvanix.ZMC.Server
{
    public interface IDataServer
    {
        string GetKeyValue(string key);
        string GetProjectKey();
        string GetHeatMapDbConnectionString();
        bool IsSql2019OrBetter();
        bool CheckDatabaseExists(string connectionString, string databaseName);

        DataTable GetProjectRoot();
        DataTable GetProjectNode(string projectTreeId);
        DataTable GetProjectNodeChildren(DataTable parent);
        DataTable GetProjectControllers(int projectTreeId);
        DataTable GetFloors();
        DataTable GetAllowedFloors();
        void UpdateProjectItem(DataTable items);
        DataSet GetProjectManagementInfo();
        void SetProjectManagementInfo(DataSet info);

        DataSet GetUserData();
        void SetUserData(DataSet users);
        DataTable GetLicenses();
        void SetLicenses(DataTable licenses);
        DataTable GetDbChannels();
        void SetDbChannels(DataTable channels);

        DataTable GetEventLog();
        DataTable GetFailures(string failureType);
        DataTable GetTimingSchedule();
        void SetTimingSchedule(DataTable schedule);
        DataTable GetActionButtons();
        void AddEventLogEntry(int category, int objectId, string action, string text, int level, bool alarm);
        void UpdateEMTestResultTextInEventlog(string oldText, string newText);

        DataTable GetRunTimeData();
        DataTable GetRunTimeData(int floorId);
        DataTable GetRunTimeDataExt();
        DataTable GetRunTimeDataExt(int floorId);
        void DeleteRuntimeDataExt(List<int> ids);
        void LogOffsetUpdate(int floorId, string device, string pointset, int oldOffset, int newOffset);
        void UpdateCeilingLevels(string module, string levels);
        DataTable GetLampTypes();
        DataTable GetRuntimePeriods();
        DataTable GetRuntimePeriodical();

        DataTable GetBatteryFailure();
        void SetBatteryFailure(DataTable changes);
        string GetBatteryFailureDescription(string module, string funcBlock);
        void UpdateDescInBatteryFailure(string module, string funcBlock, string description);

        DataTable GetAllEmergencyDevices();
        DataTable GetEmergencyDeviceByName(string module, string deviceName);
        DataTable GetEmergencyDeviceByShortAddress(string module, byte shortAddress);
        DataTable GetEmergencyDeviceByType(EmergencyDeviceType type);
        int InsertEmergencyDevice(EmergencyDeviceType type, string module, string device_name, string description = null, string associated_lamp_module = null,
            string associated_lamp_name = null, string raw_daliaddress = null, int? dali_short_address = null);
        void UpdateEmergencyDevice(int em_device_id, EmergencyDeviceType type, string module, string device_name, string description = null, string associated_lamp_module = null,
            string associated_lamp_name = null, string raw_daliaddress = null, int? dali_short_address = null);
        void DeleteEmergencyDevice(int em_device_id);
        DataTable GetEMModuleSummary();
        DataTable GetEMTestResultsForModules(string[] modules);
        DataTable GetEmergencyTestResultsForModules(string[] modules);
        DataTable GetEmTestLogDetailFrmEventLog(string device);
        DataTable GetEmTestLogDetail(string device, string funcBlock);
        void UpdateEmergencyTestLogDetail(int eventLogId, string device, string funcBlock, ObjectEmTestResult result);

        List<OutputRule_Rule> GetAllOutputRules();
        List<Tuple<string, string>> GetOutputRulesByModules(List<string> modules);
        void InsertOrUpdateOutputRuleFB(string device, string funcBlock, int ruleId);
        int InsertOutputRule(string name);
        void DeleteOutputRule(int ruleId);
        void SetOutputRuleAttribute(int ruleId, string name, string value);
        DataTable GetOutputRuleAttributes(int ruleId);

        DataTable GetSummaryAlarmZones(bool runtimeZonesOnly = false);
        int InsertSummaryAlarmZones(string name, bool isRuntimeZone = false);
        void UpdateSummaryAlarmZonesModules(SummaryAlarmZoneModule module);
        void DeleteSummaryAlarmZone(int zoneId);
        DataTable GetSummaryAlarmZoneModules();

        DataTable GetMileStones();
        void SaveMileStones(DataTable milestones);
        DataTable GetSnags();
        void SaveSnags(DataTable snags);
        DataTable GetAddressing();
        void UpdateAddressing(DataTable rows);
        DataTable GenerateBACnetPointsReport();
        void InitialiseLEDCompensation(string appDevice, DateTime start);
        DataTable GetLuxSensorTypes();
        void SaveLuxSensorTypes(DataTable types);
        string TestHeatmapApiKey(string apiKey);
        DataTable GetMergeAlerts();
        void InsertMergeAlert(string mergeFile, string device, string alert);
        void DeleteMergeAlert(int id);
    }
}
