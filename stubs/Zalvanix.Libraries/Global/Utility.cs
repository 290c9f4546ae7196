// Stands in for the maker's Zalvanix.ZMC.Global.Utility (process-wide client state flags).
namespace Zalvanix.ZMC.Global
{
    public static class Utility
    {
        public static string Origin { get; set; } = "CLIENT";

        public static bool IsGraphicOpened { get; set; }
    }
}
