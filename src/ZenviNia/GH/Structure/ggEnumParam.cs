using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Integer parameter whose values stand for the members of enum T.
    /// </summary>
    public abstract class ggEnumParam<T> : Param_Integer where T : struct
    {
        public ggEnumParam() { }
        public ggEnumParam(string chunk, string name) { Name = name; }
    }
}
