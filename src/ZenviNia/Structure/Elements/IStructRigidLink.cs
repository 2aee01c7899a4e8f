/*
 * Declares a serializable, disposable structural object whose geometry is exposed as a list of
 * link lines.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;
using System.Runtime.Serialization;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.Elements
{
    public interface IStructRigidLink : IStructObj, ISerializable, IDisposable
    {
        List<Line> LinkLines { get; }
    }
}
