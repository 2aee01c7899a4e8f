namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Default SPACE GASS application folder for the older solver components.
    /// </summary>
    public static class drariVo
    {
        public static string sPath = "", mAppPath = "";
    }
}
