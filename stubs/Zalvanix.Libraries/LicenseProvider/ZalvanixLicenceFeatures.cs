// Stands in for the maker's LicenseProvider.ZalvanixLicenceFeatures (licence features; numbers agree with Zalvanix.ZMC.Global.LicenseTypes).
using Zalvanix.ZMC.Global;

namespace LicenseProvider
{
    public enum ZalvanixLicenceFeatures : long
    {
        ProjectManagement = LicenseTypes.ProjectManagement,
        Estimation = LicenseTypes.Estimation
    }
}
