// Stand-in for the Rhino 8 host SDK (RhinoCommon): RhinoDoc with its object, layer, group and named
// construction plane tables in memory, RhinoObject kinds and ObjectAttributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        static RhinoDoc mActive;
        static uint mLastSerial;
        // Host side: setting the active document raises ActiveDocumentChanged, Dispose raises CloseDocument.
        public static RhinoDoc ActiveDoc { get { return mActive; } set { mActive = value; if (value != null) ActiveDocumentChanged?.Invoke(null, new DocumentEventArgs(value)); } }
        public static event EventHandler<DocumentEventArgs> ActiveDocumentChanged, CloseDocument;
        public static event EventHandler<RhinoObjectEventArgs> DeleteRhinoObject;
        internal static void OnDeleteRhinoObject(RhinoObject o) { DeleteRhinoObject?.Invoke(null, new RhinoObjectEventArgs(o)); }
        public uint RuntimeSerialNumber { get; } = ++mLastSerial;
        public void Dispose() { CloseDocument?.Invoke(null, new DocumentEventArgs(this)); }
        RhinoDoc()
        {
            Objects = new ObjectTable(this); Layers = new LayerTable(); Groups = new GroupTable();
            NamedConstructionPlanes = new NamedConstructionPlaneTable(); Views = new ViewTable();
            Layers.Add(new Layer { Name = "Default" });
        }
        /// <summary>
        /// The template file name is ignored, so every document starts with one layer named
        /// Default, millimetre units and fixed tolerances, whereas Rhino builds the new document
        /// from the given template.
        /// </summary>
        public static RhinoDoc Create(string modelTemplateFileName) => new RhinoDoc();
        public ObjectTable Objects { get; }
        public LayerTable Layers { get; }
        public GroupTable Groups { get; }
        public NamedConstructionPlaneTable NamedConstructionPlanes { get; }
        public ViewTable Views { get; }
        public double ModelAbsoluteTolerance { get; set; } = 0.001;
        public double ModelAngleToleranceRadians { get; set; } = RhinoMath.DefaultAngleTolerance;
        public UnitSystem ModelUnitSystem { get; set; } = UnitSystem.Millimeters;
        public ObjectAttributes CreateDefaultAttributes() => new ObjectAttributes { LayerIndex = Layers.CurrentLayerIndex };
    }
}

namespace Rhino
{
    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(RhinoDoc doc) { Document = doc; }
        public RhinoDoc Document { get; }
    }
}

namespace Rhino.DocObjects
{
    public class RhinoObjectEventArgs : EventArgs
    {
        public RhinoObjectEventArgs(RhinoObject o) { TheObject = o; }
        public RhinoObject TheObject { get; }
        public Guid ObjectId => TheObject.Id;
    }

    [Flags]
    public enum ObjectType : uint
    {
        None = 0, Point = 1, PointSet = 2, Curve = 4, Surface = 8, Brep = 0x10, Mesh = 0x20, Light = 0x100, Annotation = 0x200,
        InstanceReference = 0x1000, TextDot = 0x2000, Grip = 0x4000, Hatch = 0x10000, SubD = 0x40000, Extrusion = 0x40000000, AnyObject = 0xFFFFFFFF
    }
    public enum ObjectColorSource { ColorFromLayer = 0, ColorFromObject = 1, ColorFromMaterial = 2, ColorFromParent = 3 }
    public enum ObjectMode { Normal = 0, Hidden = 1, Locked = 2, InstanceDefinitionObject = 3 }

    public class ObjectAttributes
    {
        Dictionary<string, string> mUser = new Dictionary<string, string>();
        public string Name { get; set; } = "";
        public int LayerIndex { get; set; }
        public ObjectColorSource ColorSource { get; set; }
        public Color ObjectColor { get; set; } = Color.Black;
        public ObjectMode Mode { get; set; }
        public bool SetUserString(string key, string value) { if (value == null) mUser.Remove(key); else mUser[key] = value; return true; }
        public string GetUserString(string key) => key != null && mUser.TryGetValue(key, out var v) ? v : null;
        public ObjectAttributes Duplicate() { var a = (ObjectAttributes)MemberwiseClone(); a.mUser = new Dictionary<string, string>(mUser); return a; }
    }

    public class RhinoObject
    {
        internal RhinoObject(RhinoDoc doc, GeometryBase g, ObjectAttributes a) { Document = doc; Geometry = g; Attributes = a; Id = Guid.NewGuid(); }
        public RhinoDoc Document { get; }
        public Guid Id { get; internal set; }
        public GeometryBase Geometry { get; internal set; }
        public ObjectAttributes Attributes { get; set; }
        public ObjectType ObjectType => Geometry?.ObjectType ?? ObjectType.None;
        public bool IsDeleted { get; internal set; }
        public bool IsHidden => Attributes.Mode == ObjectMode.Hidden;
        internal bool mSelected;
        public int Select(bool on) { mSelected = on && !IsHidden; return mSelected ? 1 : 0; }
        internal static RhinoObject Make(RhinoDoc doc, GeometryBase g, ObjectAttributes a)
        {
            if (g is Geometry.Point) return new PointObject(doc, g, a);
            if (g is Curve) return new CurveObject(doc, g, a);
            if (g is Mesh) return new MeshObject(doc, g, a);
            if (g is Brep) return new BrepObject(doc, g, a);
            if (g is Surface) return new SurfaceObject(doc, g, a);
            return new RhinoObject(doc, g, a);
        }
    }
    public class PointObject : RhinoObject { internal PointObject(RhinoDoc d, GeometryBase g, ObjectAttributes a) : base(d, g, a) { } public Geometry.Point PointGeometry => (Geometry.Point)Geometry; }
    public class CurveObject : RhinoObject { internal CurveObject(RhinoDoc d, GeometryBase g, ObjectAttributes a) : base(d, g, a) { } public Curve CurveGeometry => (Curve)Geometry; }
    public class MeshObject : RhinoObject { internal MeshObject(RhinoDoc d, GeometryBase g, ObjectAttributes a) : base(d, g, a) { } }
    public class BrepObject : RhinoObject { internal BrepObject(RhinoDoc d, GeometryBase g, ObjectAttributes a) : base(d, g, a) { } }
    public class SurfaceObject : RhinoObject { internal SurfaceObject(RhinoDoc d, GeometryBase g, ObjectAttributes a) : base(d, g, a) { } }

    public class ObjRef
    {
        readonly RhinoObject mObj;
        public ObjRef(RhinoObject obj) { mObj = obj; }
        public RhinoObject Object() => mObj;
        public Curve Curve() => mObj?.Geometry as Curve;
    }

    public class ObjectEnumeratorSettings
    {
        public bool HiddenObjects { get; set; } = true;
        public bool IncludeLights { get; set; }
        public bool IncludeGrips { get; set; }
    }

    public class Layer
    {
        public Layer() { Id = Guid.NewGuid(); }
        public string Name { get; set; } = "";
        public string FullPath { get; internal set; } = "";
        public int Index { get; internal set; } = -1;
        public int LayerIndex => Index;
        public Guid Id { get; internal set; }
        public Guid ParentLayerId { get; set; }
        public bool IsDeleted { get; internal set; }
        public Layer Duplicate() => (Layer)MemberwiseClone();
    }

    public class ConstructionPlane
    {
        public string Name { get; set; } = "";
        public Plane Plane { get; set; } = Plane.WorldXY;
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable : IEnumerable<RhinoObject>
    {
        readonly RhinoDoc mDoc; readonly List<RhinoObject> mObjs = new List<RhinoObject>();
        internal ObjectTable(RhinoDoc doc) { mDoc = doc; }
        public Guid Add(GeometryBase geometry) => Add(geometry, null);
        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry == null || !geometry.IsValid) return Guid.Empty;
            var o = RhinoObject.Make(mDoc, geometry.Duplicate(), attributes?.Duplicate() ?? mDoc.CreateDefaultAttributes());
            mObjs.Add(o); return o.Id;
        }
        public Guid AddPoint(Point3d point, ObjectAttributes attributes) => Add(new Geometry.Point(point), attributes);
        public Guid AddLine(Line line, ObjectAttributes attributes) => Add(new LineCurve(line), attributes);
        public Guid AddCurve(Curve curve) => Add(curve);
        public Guid AddCurve(Curve curve, ObjectAttributes attributes) => Add(curve, attributes);
        public Guid AddMesh(Mesh mesh, ObjectAttributes attributes) => Add(mesh, attributes);
        public RhinoObject Find(Guid id) => id == Guid.Empty ? null : mObjs.FirstOrDefault(o => o.Id == id && !o.IsDeleted);
        public bool Delete(Guid id, bool quiet) { var o = Find(id); if (o == null) return false; o.IsDeleted = true; o.mSelected = false; RhinoDoc.OnDeleteRhinoObject(o); return true; }
        public bool Delete(RhinoObject obj, bool quiet) => obj != null && Delete(obj.Id, quiet);
        /// <summary>
        /// In this stub ignoreLayerMode has no effect on Show or Hide, because layers here hold no
        /// visibility or lock state; only the object's own mode is changed.
        /// </summary>
        public bool Show(Guid id, bool ignoreLayerMode) { var o = Find(id); if (o == null) return false; o.Attributes.Mode = ObjectMode.Normal; return true; }
        public bool Show(RhinoObject obj, bool ignoreLayerMode) => obj != null && Show(obj.Id, ignoreLayerMode);
        public bool Hide(Guid id, bool ignoreLayerMode) { var o = Find(id); if (o == null) return false; o.Attributes.Mode = ObjectMode.Hidden; o.mSelected = false; return true; }
        public bool Hide(RhinoObject obj, bool ignoreLayerMode) => obj != null && Hide(obj.Id, ignoreLayerMode);
        public bool Select(Guid id) { var o = Find(id); return o != null && o.Select(true) == 1; }
        public int UnselectAll() { int n = 0; foreach (var o in mObjs) if (o.mSelected) { o.mSelected = false; n++; } return n; }
        public IEnumerable<RhinoObject> GetObjectList(ObjectEnumeratorSettings s) => mObjs.Where(o => !o.IsDeleted && (s.HiddenObjects || !o.IsHidden)).ToList();
        public Guid Transform(Guid id, Transform xform, bool deleteOriginal)
        {
            var o = Find(id); if (o == null) return Guid.Empty;
            var g = o.Geometry.Duplicate(); if (!g.Transform(xform)) return Guid.Empty;
            if (deleteOriginal) { o.Geometry = g; return o.Id; }
            return Add(g, o.Attributes);
        }
        public IEnumerator<RhinoObject> GetEnumerator() => mObjs.Where(o => !o.IsDeleted).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LayerTable : IEnumerable<Layer>
    {
        readonly List<Layer> mLayers = new List<Layer>();
        public Layer this[int index] => index >= 0 && index < mLayers.Count ? mLayers[index] : null;
        public int CurrentLayerIndex { get; set; }
        string Path(Layer l) { var p = mLayers.FirstOrDefault(x => x.Id == l.ParentLayerId && l.ParentLayerId != Guid.Empty); return p == null ? l.Name : Path(p) + "::" + l.Name; }
        public int Add(Layer layer)
        {
            if (layer == null || string.IsNullOrEmpty(layer.Name)) return -1;
            var l = layer.Duplicate(); if (l.Id == Guid.Empty || mLayers.Any(x => x.Id == l.Id)) l.Id = Guid.NewGuid();
            l.FullPath = Path(l);
            if (mLayers.Any(x => !x.IsDeleted && x.FullPath == l.FullPath)) return -1;
            l.Index = mLayers.Count; mLayers.Add(l); return l.Index;
        }
        public Layer FindName(string layerName) => mLayers.FirstOrDefault(l => !l.IsDeleted && l.Name == layerName);
        public bool Modify(Layer newSettings, int layerIndex, bool quiet)
        {
            var l = this[layerIndex]; if (l == null || newSettings == null) return false;
            var n = newSettings.Duplicate(); n.Index = layerIndex; n.Id = l.Id; n.IsDeleted = l.IsDeleted; n.FullPath = Path(n);
            mLayers[layerIndex] = n; return true;
        }
        public IEnumerator<Layer> GetEnumerator() => mLayers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GroupTable
    {
        readonly List<string> mNames = new List<string>();
        public int Add(string groupName) { if (Find(groupName) >= 0) return -1; mNames.Add(groupName); return mNames.Count - 1; }
        public int Find(string groupName) => mNames.IndexOf(groupName);
    }

    public class NamedConstructionPlaneTable : IEnumerable<ConstructionPlane>
    {
        readonly List<ConstructionPlane> mPlanes = new List<ConstructionPlane>();
        public ConstructionPlane this[int index] => index >= 0 && index < mPlanes.Count ? mPlanes[index] : null;
        public int Find(string name) => mPlanes.FindIndex(p => p.Name == name);
        public int Add(string name, Plane plane)
        {
            int i = Find(name); if (i >= 0) { mPlanes[i].Plane = plane; return i; }
            mPlanes.Add(new ConstructionPlane { Name = name, Plane = plane }); return mPlanes.Count - 1;
        }
        public IEnumerator<ConstructionPlane> GetEnumerator() => mPlanes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ViewTable
    {
        /// <summary>
        /// Redraw does nothing in this stub because there are no views, whereas Rhino redraws the
        /// document's views.
        /// </summary>
        public void Redraw() { }
    }
}
