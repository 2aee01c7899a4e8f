/*
 * Declares a ResultSetNode subclass that adds nothing beyond a public parameterless constructor.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenviNia.Structure.Results
{
    public class ResultSetNodeFootFall : ResultSetNode
    {
        public ResultSetNodeFootFall() { }
    }
}
