// Stand-in for the project server's network engine contract (devices, network variables, bindings).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using LightscapeDbAggregator.Aggregator;

namespace Zalvanix.ZMC.Server
{
    public interface INetworkEngine
    {
        bool ManagementModeOnNet { get; set; }
        bool IsNetAttached();
        IDbAggregator GetDbAggregator { get; }
        List<string> GetDbAggregatorList();
        AutoCommissioningThreadStatus GetAutoCommissioningThreadStatus();
        void SetAutoCommissioningThreadStatus(AutoCommissioningThreadStatus status);
        void InitiateAutomaticDiscovery(bool stop);
        int GetCredits();
        string GetNetworkName();
        Dictionary<string, string> GetLampStatuses();
        List<(string Module, int Lamp, int Status)> GetLampFailures();
        void SetFormatTypes(string module);

        StringCollection GetAllAppDeviceNames();
        bool IsUniqueDeviceName(string name);
        void AddAppDevice(string channel, string deviceName, string templateName);
        string GetAppDeviceProgrammeID(string module);
        string GetAppDevicesChannel(string module);
        string GetDeviceTemplateName(string module);
        string ReturnAppDeviceSubsystemPath(string module);
        List<(string, string, bool, string)> ListofRoutersandModules(bool includeModules);
        bool DaliGpExists(string module);
        bool DaliGpExistsCache(string module);

        StringCollection GetFuncBlocks(string module);
        int GetTypeIndex(string module, string funcBlock);
        StringCollection GetNVs(string module, string funcBlock);
        StringCollection GetCPs(string module, string funcBlock, bool includeInherited);
        IProperties GetNvProperties(string module, string funcBlock, string nv);
        string GetNVValue(string module, string funcBlock, string nv);
        void SetNetworkVariable(string module, string funcBlock, string nv, string value);
        void SetConfigProperty(string module, string funcBlock, string cp, string value);
        void SetConfigPropertyEx(string module, string funcBlock, string nv, string cp, string value);
        void SetCPArray(string module, string funcBlock, string cp, StringCollection values, int[] indexes);

        void Bind(BindStructure bind);
        bool IsBound(string module, string funcBlock, string nv);
        List<string> GetBoundPoints(string module, string funcBlock, string nv);
        List<string> ReturnRelatedHubs(string module, string funcBlock, string nv);
        ArrayList GetGroupControllers(string module, string funcBlock, string nv, short typeIndex);

        StringCollection GetMonitorSetNames();
        void AddNvPoint(string monitorSet, string module, string funcBlock, string nv);
        StringCollection GetNvMonitorPointNames(string monitorSet);
        IProperties GetMonitorPointNvProperties(string monitorSet, string pointName);
        void EnableMonitorSet(string monitorSet, bool poll);
        void DisableMonitorSet(string monitorSet);
        void RemoveNvPoint(string pointName, string monitorSet);
    }
}
