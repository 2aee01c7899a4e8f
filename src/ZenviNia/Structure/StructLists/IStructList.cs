/*
 * Declares a disposable, serializable struct-list contract with a settable Type and read-only Def.
 */
using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure.StructLists
{
    public interface IStructList : IStructObj, ISerializable, IDisposable
    {
        StructListType Type { get; set; }
        string Def { get; }
    }
}
