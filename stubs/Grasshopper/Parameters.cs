// Stand-in for Grasshopper's parameters (Grasshopper.Kernel IGH_Param, GH_Param<T>, GH_PersistentParam<T> and
// Grasshopper.Kernel.Parameters Param_*): each holds its volatile data as a GH_Structure of its goo type and
// converts what it is given into that type; persistent parameters fall back on their PersistentData.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
  public interface IGH_Param : IGH_DocumentObject
  {
    Type Type { get; }
    string TypeName { get; }
    GH_ParamAccess Access { get; set; }
    bool Optional { get; set; }
    GH_DataMapping DataMapping { get; set; }
    IGH_Structure VolatileData { get; }
    int VolatileDataCount { get; }
    IList<IGH_Param> Sources { get; }
    IList<IGH_Param> Recipients { get; }
    void AddSource(IGH_Param source);
    void RemoveAllSources();
    void ClearData();
    void CollectData();
    bool AddVolatileData(GH_Path path, int index, object data);
    bool AddVolatileDataList(GH_Path path, IEnumerable list);
    bool AddVolatileDataTree(IGH_Structure tree);
  }

  internal interface IGH_OwnedParam { GH_ActiveObject Owner { get; set; } }

  public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param, IGH_OwnedParam where T : class, IGH_Goo
  {
    protected GH_Structure<T> m_data = new GH_Structure<T>();
    private readonly List<IGH_Param> m_sources = new List<IGH_Param>();
    private readonly List<IGH_Param> m_recipients = new List<IGH_Param>();
    private bool m_mapped;
    private GH_ActiveObject m_owner;
    GH_ActiveObject IGH_OwnedParam.Owner { get { return m_owner ?? this; } set { m_owner = value; } }

    protected GH_Param(GH_InstanceDescription tag) : base(tag) { }
    protected GH_Param(GH_InstanceDescription tag, GH_ParamAccess access) : base(tag) { Access = access; }
    protected GH_Param(string name, string nickname, string description, string category, string subcategory, GH_ParamAccess access)
      : this(new GH_InstanceDescription(name, nickname, description, category, subcategory), access) { }

    public Type Type { get { return typeof(T); } }
    public virtual string TypeName
    {
      get
      {
        if (typeof(T).IsAbstract || typeof(T).IsInterface || typeof(T).GetConstructor(Type.EmptyTypes) == null) return typeof(T).Name;
        return ((IGH_Goo)Activator.CreateInstance(typeof(T))).TypeName;
      }
    }
    public GH_ParamAccess Access { get; set; }
    public bool Optional { get; set; }
    public GH_DataMapping DataMapping { get; set; }
    public IGH_Structure VolatileData { get { return m_data; } }
    public int VolatileDataCount { get { return m_data.DataCount; } }
    public IList<IGH_Param> Sources { get { return m_sources; } }
    public IList<IGH_Param> Recipients { get { return m_recipients; } }
    public void AddSource(IGH_Param source)
    {
      if (source == null || m_sources.Contains(source)) return;
      m_sources.Add(source);
      source.Recipients.Add(this);
    }
    public void RemoveAllSources()
    {
      foreach (IGH_Param s in m_sources) s.Recipients.Remove(this);
      m_sources.Clear();
    }

    public override void ClearData() { base.ClearData(); m_data.Clear(); m_mapped = false; }

    /// <summary>
    /// Takes the data of the wired sources, solving a source's owner first when it is expired; without sources
    /// the data set by the host stays, or else the persistent data is taken; then applies DataMapping.
    /// </summary>
    public override void CollectData()
    {
      if (m_sources.Count > 0)
      {
        m_data.Clear();
        m_mapped = false;
        foreach (IGH_Param s in m_sources)
        {
          GH_ActiveObject up = s is IGH_OwnedParam ? ((IGH_OwnedParam)s).Owner : null;
          if (up != null && up.Phase == GH_SolutionPhase.Blank) up.ComputeData();
          AddVolatileDataTree(s.VolatileData);
        }
      }
      else if (m_data.IsEmpty) CollectPersistentData();
      if (m_mapped) return;
      if (DataMapping == GH_DataMapping.Flatten) m_data.Flatten();
      else if (DataMapping == GH_DataMapping.Graft) m_data.Graft(false);
      m_mapped = true;
    }
    protected virtual void CollectPersistentData() { }
    public override void ComputeData() { Phase = GH_SolutionPhase.Collecting; CollectData(); Phase = GH_SolutionPhase.Computed; }
    protected override IEnumerable<GH_ActiveObject> DownStreamObjects()
    {
      IEnumerable<GH_ActiveObject> down = m_recipients.OfType<IGH_OwnedParam>().Select(r => r.Owner);
      GH_Component c = m_owner as GH_Component;
      return c != null && c.Params.Input.Contains(this) ? down.Concat(new[] { c }) : down;
    }

    /// <summary>Converts data into this parameter's goo type; a failed conversion is reported and gives false.</summary>
    internal bool ConvertIn(object data, out T goo)
    {
      goo = null;
      if (data == null) return true;
      object r;
      if (GH_Convert.TryConvert(data, typeof(T), out r)) { goo = (T)r; return true; }
      string from = data is IGH_Goo ? ((IGH_Goo)data).TypeName : data.GetType().Name;
      (m_owner ?? this).AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + from + " to " + TypeName);
      return false;
    }

    public bool AddVolatileData(GH_Path path, int index, object data)
    {
      T goo;
      if (!ConvertIn(data, out goo)) return false;
      m_data.Insert(goo, path, index);
      m_mapped = false;
      return true;
    }
    public bool AddVolatileDataList(GH_Path path, IEnumerable list)
    {
      List<T> branch = m_data.EnsurePath(path);
      bool ok = true;
      T goo;
      if (list != null)
        foreach (object o in list)
          if (ConvertIn(o, out goo)) branch.Add(goo); else ok = false;
      m_mapped = false;
      return ok;
    }
    public bool AddVolatileDataTree(IGH_Structure tree)
    {
      bool ok = true;
      foreach (GH_Path path in tree.Paths.ToList()) ok &= AddVolatileDataList(path, tree.get_Branch(path));
      return ok;
    }
  }

  public abstract class GH_PersistentParam<T> : GH_Param<T> where T : class, IGH_Goo
  {
    private readonly GH_Structure<T> m_persistent = new GH_Structure<T>();
    protected GH_PersistentParam(GH_InstanceDescription tag) : base(tag) { }
    protected GH_PersistentParam(string name, string nickname, string description, string category, string subcategory)
      : base(new GH_InstanceDescription(name, nickname, description, category, subcategory)) { }

    public GH_Structure<T> PersistentData { get { return m_persistent; } }

    public void SetPersistentData(params object[] values)
    {
      m_persistent.Clear();
      T goo;
      foreach (object o in values) if (ConvertIn(o, out goo)) m_persistent.Append(goo, new GH_Path(0));
    }
    protected override void CollectPersistentData()
    {
      foreach (GH_Path path in m_persistent.Paths)
        m_data.AppendRange(m_persistent.get_Branch(path).Select(x => x == null ? null : (T)x.Duplicate()), path);
    }

    protected abstract GH_GetterResult Prompt_Singular(ref T value);
    protected abstract GH_GetterResult Prompt_Plural(ref List<T> values);
    protected virtual ToolStripMenuItem Menu_CustomSingleValueItem() { return null; }

    /// <summary>
    /// Offers only the set-one, set-multiple and clear items in this stub; Grasshopper's menu for
    /// persistent parameters has more entries, such as internalising the incoming data.
    /// </summary>
    protected override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      ToolStripMenuItem single = Menu_CustomSingleValueItem();
      if (single != null) menu.Items.Add(single);
      else Menu_AppendItem(menu, "Set one " + TypeName, (s, e) =>
      {
        T v = null;
        if (Prompt_Singular(ref v) == GH_GetterResult.success) { m_persistent.Clear(); m_persistent.Append(v, new GH_Path(0)); ExpireSolution(true); }
      });
      Menu_AppendItem(menu, "Set multiple " + TypeName + "s", (s, e) =>
      {
        List<T> v = new List<T>();
        if (Prompt_Plural(ref v) == GH_GetterResult.success) { m_persistent.Clear(); m_persistent.AppendRange(v, new GH_Path(0)); ExpireSolution(true); }
      });
      Menu_AppendItem(menu, "Clear values", (s, e) => { m_persistent.Clear(); ExpireSolution(true); }, m_persistent.DataCount > 0);
    }
  }
}

namespace Grasshopper.Kernel.Parameters
{
  /// <summary>Shared body of the built-in persistent parameters: no prompts without a canvas.</summary>
  public abstract class GH_PrimitiveParam<T> : GH_PersistentParam<T> where T : class, IGH_Goo
  {
    protected GH_PrimitiveParam(string name, string nickname, string description, string subcategory)
      : base(name, nickname, description, "Params", subcategory) { }
    protected override GH_GetterResult Prompt_Singular(ref T value) { return GH_GetterResult.cancel; }
    protected override GH_GetterResult Prompt_Plural(ref List<T> values) { return GH_GetterResult.cancel; }
  }

  /// <summary>
  /// Derives from GH_Param here, so it has no PersistentData and no set or clear menu items; in
  /// Grasshopper this parameter is a persistent one.
  /// </summary>
  public class Param_GenericObject : GH_Param<IGH_Goo>
  {
    public Param_GenericObject() : base("Generic Data", "Generic", "Contains a collection of generic data", "Params", "Primitive", GH_ParamAccess.item) { }
    public override Guid ComponentGuid { get { return new Guid("{8ec86459-bf01-4409-baee-174d0d2b13d0}"); } }
  }

  /// <summary>
  /// Derives from GH_Param here, so it has no PersistentData and no set or clear menu items; in
  /// Grasshopper this parameter is a persistent one.
  /// </summary>
  public class Param_Geometry : GH_Param<IGH_GeometricGoo>
  {
    public Param_Geometry() : base("Geometry", "Geo", "Contains a collection of generic geometry", "Params", "Geometry", GH_ParamAccess.item) { }
    public override Guid ComponentGuid { get { return new Guid("{ac2bc2cb-70fb-4dd5-9c78-7e1ea97fe278}"); } }
  }

  public class Param_Number : GH_PrimitiveParam<GH_Number>
  {
    public Param_Number() : base("Number", "Num", "Contains a collection of floating point numbers", "Primitive") { }
    public override Guid ComponentGuid { get { return new Guid("{3e8ca6be-fda8-4aaf-b5c0-3c54c8bb7312}"); } }
  }

  public class Param_Integer : GH_PrimitiveParam<GH_Integer>
  {
    private readonly List<KeyValuePair<string, int>> m_named = new List<KeyValuePair<string, int>>();
    public Param_Integer() : base("Integer", "Int", "Contains a collection of integer numbers", "Primitive") { }
    public override Guid ComponentGuid { get { return new Guid("{2e3ab970-8545-46bb-836c-1c11e5610bce}"); } }
    public void AddNamedValue(string name, int value) { m_named.Add(new KeyValuePair<string, int>(name, value)); }
    protected override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      base.AppendAdditionalMenuItems(menu);
      foreach (KeyValuePair<string, int> nv in m_named)
      {
        int v = nv.Value;
        bool current = PersistentData.DataCount == 1 && PersistentData.get_FirstItem(true).Value == v;
        Menu_AppendItem(menu, nv.Key, (s, e) => { SetPersistentData(v); ExpireSolution(true); }, true, current);
      }
    }
  }

  public class Param_String : GH_PrimitiveParam<GH_String>
  {
    public Param_String() : base("Text", "Txt", "Contains a collection of text fragments", "Primitive") { }
    public override Guid ComponentGuid { get { return new Guid("{3ede854e-c753-40eb-84cb-b48008f14fd4}"); } }
  }

  public class Param_Boolean : GH_PrimitiveParam<GH_Boolean>
  {
    public Param_Boolean() : base("Boolean", "Bool", "Contains a collection of boolean values", "Primitive") { }
    public override Guid ComponentGuid { get { return new Guid("{cb95db89-6165-43b6-9c41-5702bc5bf137}"); } }
  }

  public class Param_Vector : GH_PrimitiveParam<GH_Vector>
  {
    public Param_Vector() : base("Vector", "Vec", "Contains a collection of three-dimensional vectors", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{16ef3e75-e315-4899-b531-d3166b42dac9}"); } }
  }

  public class Param_Point : GH_PrimitiveParam<GH_Point>
  {
    public Param_Point() : base("Point", "Pt", "Contains a collection of three-dimensional points", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{fbac3e32-f100-4292-8692-77240a42fd1a}"); } }
  }

  public class Param_Plane : GH_PrimitiveParam<GH_Plane>
  {
    public Param_Plane() : base("Plane", "Pln", "Contains a collection of three-dimensional axis-systems", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{4f8984c4-7c7a-4d69-b0a2-183cbb330d20}"); } }
  }

  public class Param_Curve : GH_PrimitiveParam<GH_Curve>
  {
    public Param_Curve() : base("Curve", "Crv", "Contains a collection of generic curves", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{d5967b9f-e8ee-436b-a8ad-29fdcecf32d5}"); } }
  }

  public class Param_Mesh : GH_PrimitiveParam<GH_Mesh>
  {
    public Param_Mesh() : base("Mesh", "Mesh", "Contains a collection of polygon meshes", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{1e936df3-0eea-4246-8549-514cb8862b7a}"); } }
  }

  public class Param_Brep : GH_PrimitiveParam<GH_Brep>
  {
    public Param_Brep() : base("Brep", "Brep", "Contains a collection of Breps (Boundary REPresentations)", "Geometry") { }
    public override Guid ComponentGuid { get { return new Guid("{919e146f-30ae-4aae-be34-4d72f555e7da}"); } }
  }
}
