/*
 * One shared AppHost instance holds the application settings; GGRhinoUtil loads and saves its
 * licence-suppression flag.
 */
namespace ZenviNia
{
    /// <summary>
    /// The running application's settings.
    /// </summary>
    internal class AppHost
    {
        internal class AppSettings { internal bool bSuppressLicense; }
        internal static readonly AppHost Instance = new AppHost();
        internal AppSettings Settings = new AppSettings();
    }
}
