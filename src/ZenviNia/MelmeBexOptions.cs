namespace ZenviNia
{
    /// <summary>
    /// Assembly-wide options held by ggAssembly.mOptions; nothing reads them yet.
    /// </summary>
    class MelmeBexOptions
    {
    }
}
