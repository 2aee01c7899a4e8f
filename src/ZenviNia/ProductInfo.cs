namespace ZenviNia
{
    /// <summary>
    /// Product name and the extension of the model files it reads.
    /// </summary>
    internal static class ProductInfo
    {
        internal const string ProductName = "ZenviNia";
        internal static string DatabaseExtension { get { return ggPluginBasic.mExtText; } }
    }
}
