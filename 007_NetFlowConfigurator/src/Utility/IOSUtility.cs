/*
 * Decides whether an IOSVersion meets minimum release rules; an empty version, or a non-numeric
 * major, maintenance or individual part, is incompatible.
 */
using NetFlowConfigurator.Data;

namespace NetFlowConfigurator.Utility
{
    class IOSUtility
    {
        public static bool IsCompatible(IOSVersion iOsVersion)
        {
            if (iOsVersion.IsEmpty)
                return false;

            int major = 0;
            int maintenance = 0;
            int individual = 0;
            int buildNumber = 0;

            if (int.TryParse(iOsVersion.MajorRelease, out major) == false)
                return false;
            if (int.TryParse(iOsVersion.MaintenanceRelease, out maintenance) == false)
                return false;
            if (int.TryParse(iOsVersion.IndividualRelease, out individual) == false)
                return false;
            // An unparsable build number stays 0 and is treated as no build.
            int.TryParse(iOsVersion.BuildNumber, out buildNumber);

            // IsTrainS needs 12.2 or later; IsTrainE versions pass once parsed; all others need
            // 12.4 with individual release 9 or later.
            if (iOsVersion.IsTrainS)
            {
                if (major < 12)
                    return false;

                if (major == 12 && maintenance < 2)
                    return false;
            }
            else if (!iOsVersion.IsTrainE)
            {
                if (major < 12)
                    return false;

                if (major == 12 && maintenance < 4)
                    return false;

                if (major == 12 && maintenance == 4 && individual < 9)
                    return false;

                // Within 12.4 individual 9, builds 1 to 16 are rejected; build 17 or a build of 0
                // passes.
                if (major == 12 && maintenance == 4 && individual == 9 && (buildNumber > 0 && buildNumber <= 16))
                    return false;
            }

            return true;
        }
    }
}
