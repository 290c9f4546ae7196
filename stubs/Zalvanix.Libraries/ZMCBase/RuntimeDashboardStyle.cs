// Stands in for the maker's ZMCBase.Enums.RuntimeDashboardStyle (skins of the runtime energy dashboard).
namespace ZMCBase.Enums
{
    public enum RuntimeDashboardStyle
    {
        Contemporary,
        Contemporary1,
        Retro
    }
}
