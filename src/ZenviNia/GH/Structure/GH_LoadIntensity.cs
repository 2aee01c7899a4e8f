/*
 * Wraps a Rhino mesh as Grasshopper goo for a structural load intensity, so it can pass along
 * wires, draw in the viewport and be baked into the Rhino document. Duplicate, DuplicateGeometry
 * and Transform all build a new instance through the copy constructor, which duplicates the mesh.
 * Each bounding-box member falls back to an empty box when no mesh is held.
 */
using System;

using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Rhino;
using Rhino.DocObjects;

using Grasshopper.Kernel.Geometry.Voronoi;
using Grasshopper.Kernel.Geometry;

namespace ZenviNia.GH.Structure
{
  public class GH_LoadIntensity : GH_GeometricGoo<Mesh>, IGH_BakeAwareData, IGH_PreviewData 
  {
    /// <summary>
    /// Identifier supplied with the mesh; the copy constructor carries it unchanged onto each copy.
    /// </summary>
    internal int mID;
    internal GH_LoadIntensity() {}
    internal GH_LoadIntensity(int id, Mesh m):base(m) { mID = id;}
    /// <summary>
    /// The null-conditional lets an instance without a mesh be copied; the copy then also has a
    /// null Value and reports IsValid false.
    /// </summary>
    internal GH_LoadIntensity(GH_LoadIntensity li) : this (li.mID, li.Value?.DuplicateMesh()) { }
    public override BoundingBox GetBoundingBox(Transform xform)
    {
      if (Value != null)
      {
        // The transform is applied to a duplicate, so asking for a transformed box never moves the
        // held mesh.
        Mesh temp = Value.DuplicateMesh();
        temp.Transform(xform);
        return temp.GetBoundingBox(false);
      }
      return BoundingBox.Empty;
    }
    public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
    {
      return this;
    }
    public override IGH_GeometricGoo DuplicateGeometry()
    {
      return new GH_LoadIntensity(this);
    }
    public BoundingBox CalculateBoundingBox()
    {
      return Boundingbox;
    }
    public override IGH_GeometricGoo Transform(Transform xform)
    {
      return new GH_LoadIntensity(this);
    }
    public override bool LoadGeometry()
    {
      return false;
    }
    public override bool LoadGeometry(RhinoDoc doc)
    {
      return false;
    }
    public override BoundingBox Boundingbox
    {
      get
      {
        if (Value != null)
          return Value.GetBoundingBox(false);
        return BoundingBox.Empty;
      }
    }
    /// <summary>
    /// Not referenced geometry; nothing to clear.
    /// </summary>
    public override void ClearCaches()
    {
    }
    public override bool IsGeometryLoaded
    {
      get { return true; }
    }
    public override bool IsReferencedGeometry
    {
      get { return false; }
    }
    public override Guid ReferenceID
    {
      set    {    }
      get { return Guid.Empty; }
    }
    public override bool CastFrom(object source)
    {
      return false;
    }
    public override bool CastTo<T>(ref T target)
    {
      // This check runs first, so any T that GH_Mesh converts to, including object and IGH_Goo,
      // receives a new GH_Mesh wrapper rather than the bare Mesh.
      if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_mesh))
      {
        object ptr = (object) new Grasshopper.Kernel.Types.GH_Mesh(Value);
        target = (T) ptr;
        return true;
      }
      // Reached only for targets such as Mesh that the wrapper check did not match; the reference
      // to the held mesh itself is handed out.
      if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_mesh))
      {
        object ptr = (object)Value;
        target = (T)ptr;
        return true;
      }
      target = default(T);
      return false;
    }

    public override IGH_Goo Duplicate()
    {
      return new GH_LoadIntensity(this);
    }
    public override bool IsValid
    {
      get { return Value != null; }
    }
    public override string TypeDescription
    {
      get { return "Structural Load Intensity"; }
    }

    public override string TypeName
    {
      get { return "StructLoadIntensity"; }
    }

    public bool Read(GH_IO.Serialization.GH_IReader reader)
    {
      return true;
    }
  
    public bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      if (IsValid)
        writer.CreateChunk("ReferenceData").SetString("Beam", Value.ToString());
      return true;
    }
    public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
    {
      if (IsValid)
      {
        // obj_guid receives the id of the new Rhino object; without a mesh it is Guid.Empty and
        // false reports that nothing was baked.
        obj_guid = doc.Objects.AddMesh(Value, att);
        return true;
      }
      obj_guid = Guid.Empty;
      return false;
    }
    public BoundingBox ClippingBox => Boundingbox;
    void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
    {
      if (Value != null)
        args.Pipeline.DrawMeshFalseColors(Value);
    }

    void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
    {
      if (Value != null)
        args.Pipeline.DrawMeshWires(Value, args.Color, args.Thickness);
    }
    public override string ToString()
    {
      return "StructuralLoadIntensity";
    }
  }
}
