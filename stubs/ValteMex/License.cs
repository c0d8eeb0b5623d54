// Stand-in for the licence library ValteMex.License.ClassicLicense. It always refuses: no key,
// setting or date makes CheckLicense answer Ok or Valid, and the edition is never Enterprise.
namespace ValteMex.License.ClassicLicense
{
    public enum LicenseStatus
    {
        Invalid,
        Ok,
        Valid,
    }

    public class License
    {
        public string PackageName { get; set; }

        public LicenseStatus CheckLicense()
        {
            return LicenseStatus.Invalid;
        }

        public static bool IsEnterpriseEdition()
        {
            return false;
        }
    }
}
