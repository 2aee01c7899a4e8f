using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary> Results of one kind, listed per load case number. </summary>
    public class SGLoadCaseResult<T> : Dictionary<int, List<T>>
    {
    }
}
