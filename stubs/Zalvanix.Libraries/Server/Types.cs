// Stand-in for the data types that cross the project server's remoting boundary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvanix.ZMC.Server
{
    public enum EmergencyDeviceType
    {
        Lamp = 0,
        EmergencySensor = 1,
        ESCP = 2
    }

    public enum ObjectEmTestResult : short
    {
        Unknown = 0,
        Passed = 1,
        Failed = 2
    }

    public enum EMTestType
    {
        FunctionalTest = 1,
        DurationTest = 2
    }

    public enum AutoCommissioningThreadStatus
    {
        NOTRUNNING = 0,
        RUNNING = 1
    }

    public enum LightCommand
    {
        On = 1,
        Off = 2,
        Dim = 3
    }

    [Serializable]
    public class EMailSettings
    {
        public string From { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }
        public string EmergencyReportsEmailAddresses { get; set; }
        public string EmergencyReportsSubject { get; set; }
        public string EmergencyReportsCoverLetter { get; set; }
    }

    [Serializable]
    public class TimingOverride
    {
        public bool Enabled { get; set; }
        public DateTime OverrideFrom { get; set; }
        public DateTime OverrideTo { get; set; }
    }

    [Serializable]
    public class NetworkVariable
    {
        public string DeviceName { get; set; }
        public string FbName { get; set; }
        public string NvName { get; set; }
        public string Value { get; set; }

        public string FullName => string.IsNullOrEmpty(NvName) ? DeviceName + "." + FbName : DeviceName + "." + FbName + "." + NvName;
    }

    [Serializable]
    public class BindStructure
    {
        public bool Unbind { get; set; }
        public string BindType { get; set; }
        public ArrayList HubNvs { get; } = new ArrayList();
        public ArrayList TargetNvs { get; } = new ArrayList();

        public void AddNvHub(NetworkVariable nv) => HubNvs.Add(nv);
        public void AddNvTarget(NetworkVariable nv) => TargetNvs.Add(nv);
    }

    [Serializable]
    public class Controllers : ArrayList
    {
    }

    [Serializable]
    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public interface IProperties
    {
        Property this[string name] { get; }
        IEnumerable<string> Names { get; }
    }

    [Serializable]
    public class NvProperties : IProperties
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Property this[string name] => new Property { Name = name, Value = values.TryGetValue(name, out var v) ? v : null };
        public IEnumerable<string> Names => values.Keys;

        public void Set(string name, string value) => values[name] = value;
    }

    [Serializable]
    public class OutputRule_Rule
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class OutputRuleFBChange
    {
        public string Device { get; set; }
        public string FB { get; set; }
        public string CurrentRule { get; set; }
        public string NewRule { get; set; }
    }

    [Serializable]
    public class SummaryAlarmZoneModule
    {
        public int ZoneId { get; set; }
        public string Module { get; set; }
        public long LampMask { get; set; }
        public long SensorMask { get; set; }
        public long SwitchMask { get; set; }

        public void SetMaskChannel(int channel, int mask, bool on)
        {
            long bit = 1L << channel;
            switch (mask)
            {
                case 1: LampMask = on ? LampMask | bit : LampMask & ~bit; break;
                case 2: SensorMask = on ? SensorMask | bit : SensorMask & ~bit; break;
                case 3: SwitchMask = on ? SwitchMask | bit : SwitchMask & ~bit; break;
            }
        }
    }

    [Serializable]
    public class LnsException : Exception
    {
        public string Subsystem { get; }
        public int Code { get; }

        public LnsException(string subsystem, int code, string message) : base(subsystem + " #" + code + ": " + message)
        {
            Subsystem = subsystem;
            Code = code;
        }

        protected LnsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Subsystem = info.GetString("Subsystem");
            Code = info.GetInt32("Code");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Subsystem", Subsystem);
            info.AddValue("Code", Code);
        }
    }

    public static class LnsError
    {
        public enum LnsErrorValues
        {
            kLnsNoSuchDevice = 6,
            kLnsBindFailed = 4030
        }

        public static bool IsLnsError(Exception e, string subsystem, int code)
        {
            var lns = e as LnsException ?? e?.InnerException as LnsException;
            return lns != null && lns.Code == code && string.Equals(lns.Subsystem, subsystem, StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class DataServer
    {
        public enum EventLogItemCategory
        {
            Other = 0,
            Alarm = 1,
            EmergencyTest = 2,
            Lighting = 3,
            User = 4
        }
    }
}
