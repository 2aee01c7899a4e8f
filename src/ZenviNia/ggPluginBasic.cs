/*
 * Static constants for a plugin: command prefix, fixed plugin GUID, file extensions, and
 * model-type labels.
 */
using System;

namespace ZenviNia
{
    class ggPluginBasic
    {
        internal static string strCmdPref = "drariVo";
        public static Guid mPlugInID = new Guid("009CC8F8-9BA1-480f-B9F6-11295E80BCDE");
        internal static string abrev = "SG";
        /// <summary>
        /// dlgFileDesc uses the file-dialog filter form "description|pattern".
        /// </summary>
        internal static string mExt = ".sg", mExtText = ".txt", fileDesc = "SpaceGass Structural Data (*.txt)", dlgFileDesc = "SPaceGass Structural Data (*.txt)|*.txt" , mStrModelType = "SPACEGASS", mStrModelTypeAbrev = "SG";
        /// <summary>
        /// Both request command names are built by prepending strCmdPref.
        /// </summary>
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest", mSupportRequest = strCmdPref + "ZZSupportRequest";
    }


}
