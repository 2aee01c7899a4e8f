namespace ZenviNia.Forms
{
    /// <summary>
    /// Bake choices the older solver components pass on: everything, section properties, clipboard.
    /// </summary>
    public static class BakeUI
    {
        public static bool mBakeAll = true, mSecProps = true, mClipboard;
    }
}
