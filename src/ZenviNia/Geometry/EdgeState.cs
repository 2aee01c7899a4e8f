namespace ZenviNia.Geometry
{
    /// <summary>
    /// State of a directed edge while faces are traced through a node graph.
    /// </summary>
    public enum EdgeState { Unvisited, Visited, Boundary }
}
