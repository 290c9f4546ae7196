// Stands in for the maker's Zalvanix.ZMC.Global.LogEntryTypes (event-log entry sources).
namespace Zalvanix.ZMC.Global
{
    public enum LogEntryTypes
    {
        SERVER_APPLICATION = 1
    }
}
