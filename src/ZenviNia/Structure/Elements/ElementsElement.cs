/*
 * Declares two element contracts: a two-node element with a property number, and a finite element
 * that adds a face mesh and two more nodes.
 */
using System;
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using System.Runtime.Serialization;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Utilities;

namespace ZenviNia.Structure.Elements
{
    public interface IStructElement : IStructObj, ISerializable, IDisposable
    {
        int PropID { get; }
        int NodeA { get; }
        int NodeB { get; }
    }

    /// <summary>
    /// Extends IStructElement, so a finite element has PropID, NodeA and NodeB as well as NodeC and
    /// NodeD.
    /// </summary>
    public interface IStructFiniteElement : IStructElement, IStructObj, ISerializable, IDisposable
    {
        Mesh Face { get; }
        int NodeC { get; }
        int NodeD { get; }
    }
}
