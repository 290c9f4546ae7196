// Stand-in for the project server library's client-side helpers (emergency devices and tests, binding, rules, module features).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Zalvanix.ZMC.Server
{
    public class EmergencyDevice
    {
        private readonly IDataServer dataServer;

        public int EmDeviceId { get; private set; }
        public string Module { get; }
        public string DeviceName { get; }
        public string Description { get; set; }
        public EmergencyDeviceType DeviceType { get; set; }
        public string AssociatedLampModule { get; set; }
        public string AssociatedLampName { get; set; }

        public EmergencyDevice(IDataServer dataServer, string module, string deviceName)
        {
            this.dataServer = dataServer;
            Module = module;
            DeviceName = deviceName;
            DataTable dt = dataServer.GetEmergencyDeviceByName(module, deviceName);
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                EmDeviceId = (int)r["em_device_id"];
                Description = r["description"] as string;
                DeviceType = r.IsNull("device_type") ? EmergencyDeviceType.Lamp : (EmergencyDeviceType)(int)r["device_type"];
                AssociatedLampModule = r["associated_lamp_module"] as string;
                AssociatedLampName = r["associated_lamp_name"] as string;
            }
        }

        public void SaveToDB()
        {
            if (EmDeviceId > 0)
                dataServer.UpdateEmergencyDevice(EmDeviceId, DeviceType, Module, DeviceName, Description, AssociatedLampModule, AssociatedLampName);
            else
                EmDeviceId = dataServer.InsertEmergencyDevice(DeviceType, Module, DeviceName, Description, AssociatedLampModule, AssociatedLampName, Module + "." + DeviceName);
        }

        public static void DeleteFromDB(IDataServer dataServer, int emDeviceId)
        {
            dataServer.DeleteEmergencyDevice(emDeviceId);
        }
    }

    public class EmergencyTestResult
    {
        public const string PassedText = "Passed";
        public const string UnknownText = "Unknown";
        public const string DefaultFailText = "Battery Failure";

        public ObjectEmTestResult TestResult { get; }

        public EmergencyTestResult(IDataServer dataServer, string action)
        {
            string failText = dataServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription);
            if (string.IsNullOrWhiteSpace(failText)) failText = DefaultFailText;
            if (action == null) TestResult = ObjectEmTestResult.Unknown;
            else if (action.IndexOf(failText, StringComparison.OrdinalIgnoreCase) >= 0) TestResult = ObjectEmTestResult.Failed;
            else if (action.IndexOf(PassedText, StringComparison.OrdinalIgnoreCase) >= 0) TestResult = ObjectEmTestResult.Passed;
            else TestResult = ObjectEmTestResult.Unknown;
        }

        public static string GetDefaultBatteryFailDesc() => DefaultFailText;

        public static bool IsValidEmergencyFailDesc(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;
            return !new[] { PassedText, UnknownText, "Pass", "Started", "Running" }.Any(s => text.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }

    public static class EmTestClientHelper
    {
        public const string TestNv = "nviEmTest";

        public static void StartSingleEMTest(INetworkEngine net, IDataServer dataServer, IProjectServer projectServer, EMTestType testType, string module, string funcBlock)
        {
            net.SetNetworkVariable(module, funcBlock, TestNv, ((int)testType).ToString());
            string name = testType == EMTestType.FunctionalTest ? "Functional test" : "Duration test";
            dataServer.AddEventLogEntry((int)DataServer.EventLogItemCategory.EmergencyTest, 0, name + " started", module + "." + funcBlock, 0, false);
        }
    }

    public static class BindingEngine
    {
        public static void DoGroupBind(INetworkEngine net, BindStructure bind, string bindType)
        {
            bind.BindType = bindType;
            net.Bind(bind);
        }
    }

    public class RuleAttributeValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class RuleNode
    {
        private readonly List<RuleAttributeValue> values;

        public int Id { get; }

        public RuleNode(int id, List<RuleAttributeValue> values)
        {
            Id = id;
            this.values = values;
        }

        public IEnumerable<RuleAttributeValue> GetAttributeValues() => values;
    }

    public class RuleTree
    {
        private readonly IDataServer dataServer;

        public RuleTree(IDataServer dataServer)
        {
            this.dataServer = dataServer;
        }

        public RuleNode GetRuleNode(int ruleId)
        {
            var values = dataServer.GetOutputRuleAttributes(ruleId).AsEnumerable()
                .Select(r => new RuleAttributeValue { Name = r.Field<string>("name"), Value = r.Field<string>("value") }).ToList();
            return new RuleNode(ruleId, values);
        }
    }

    public class ApbFeature
    {
        public static ApbFeature Default { get; } = new ApbFeature();

        private IDataServer dataServer;
        private INetworkEngine net;

        public void Init(IDataServer dataServer, INetworkEngine net)
        {
            this.dataServer = dataServer;
            this.net = net;
        }

        public bool AvailableFor(string module, string feature)
        {
            if (net == null || string.IsNullOrEmpty(module)) return false;
            var props = net.GetNvProperties(module, "", "");
            string features = props["Features"].Value ?? "";
            return features.Split(',').Any(f => f.Trim().Equals(feature, StringComparison.OrdinalIgnoreCase));
        }
    }
}
