namespace ZenviNia.Structure.SpaceGass
{
    /// <summary> Moving load run over a bridge: the time step between load positions, in seconds. </summary>
    public class MovingLoadBridge : StructObj
    {
        internal double mTimeIntevalSeconds;
        public MovingLoadBridge() { }
        public MovingLoadBridge(int id, string name) : base(id, name) { }
    }
}
