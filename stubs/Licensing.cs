// Stand-in for the licence server that ZenviNia asks before its licensed jobs. No licence server can be
// reached here and no key is made: every check refuses, with a message in the ref string.
namespace ZenviNia.Licensing
{
    public enum LicenseStatus
    {
        Valid,
        Licensed,
        Unlicensed
    }

    public static class LicenseManager
    {
        const string Refused = "No licence: the licence server stand-in refuses every request. ";

        public static LicenseStatus VerifyLicense(ref string message)
        {
            message = Refused;
            return LicenseStatus.Unlicensed;
        }

        public static LicenseStatus VerifyAdvancedLicense(ref string message)
        {
            message = Refused;
            return LicenseStatus.Unlicensed;
        }

        public static LicenseStatus VerifyStandardLicense()
        {
            return LicenseStatus.Unlicensed;
        }

        public static LicenseStatus VerifyTrialLicense()
        {
            return LicenseStatus.Unlicensed;
        }

        public static LicenseStatus GetStatus()
        {
            return LicenseStatus.Unlicensed;
        }

        public static LicenseStatus CheckStatus(ref string message)
        {
            message = Refused;
            return LicenseStatus.Unlicensed;
        }
    }
}
