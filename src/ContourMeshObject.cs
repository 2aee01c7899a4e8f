/*
 * Meshes a coarse copy of the brep in the given plane's coordinates, colours each vertex by its
 * depth below the top of the brep's bounding box there, and maps the mesh back to world
 * coordinates.
 */
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;

internal class ContourMeshObject : StructObj
{
   internal Brep SourceBrep;
   internal Plane WorkPlane;
   internal Mesh ContourMesh = new Mesh();
   public ContourMeshObject() : base() { }
   internal ContourMeshObject(Brep brep, Plane plane)
   {
      WorkPlane = plane;
      SourceBrep = brep.DuplicateBrep();
      Brep localBrep = brep.DuplicateBrep();
      localBrep.Transform(Transform.ChangeBasis(Plane.WorldXY, plane));
      Mesh[] meshes = Mesh.CreateFromBrep(localBrep, MeshingParameters.Coarse);
      BoundingBox bbox = localBrep.GetBoundingBox(false);
      double zMax = bbox.Max.Z;
      double range = zMax - bbox.Min.Z;
      if (meshes != null)
      {
         for (int i = 0; i < meshes.Length; i++)
            ContourMesh.Append(meshes[i]);
         // The top gives 0 and the bottom gives 1: with Z from 0 to 10, a vertex at 2.5 gets (10 -
         // 2.5) / 10 = 0.75.
         for (int i = 0; i < ContourMesh.Vertices.Count; i++)
            ContourMesh.VertexColors.Add(valleBex.contourColour((zMax - ContourMesh.Vertices[i].Z) / range));
      }
      ContourMesh.Transform(Transform.ChangeBasis(plane, Plane.WorldXY));
   }
}
