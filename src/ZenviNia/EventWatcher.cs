namespace ZenviNia
{
    /// <summary>
    /// Switch for the handlers that follow document changes; baking turns it off while it adds
    /// objects and puts the earlier state back afterwards.
    /// </summary>
    public class EventWatcher
    {
        public bool Enabled = true;
        public bool IsEnabled() { return Enabled; }
        public void Disable() { Enabled = false; }
        public void Restore(bool enabled) { Enabled = enabled; }
    }
}
