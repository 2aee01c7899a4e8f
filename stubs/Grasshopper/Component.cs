// Stand-in for Grasshopper.Kernel.GH_Component (Grasshopper) with its parameter managers, parameter server and
// IGH_DataAccess. A host puts data on the inputs and calls ComputeData(), which solves the component as
// Grasshopper does in the plain case: SolveInstance once per item of the item-access inputs (longest list,
// last item repeating), per branch; list access gets the whole branch, tree access the whole tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  public interface IGH_Component : IGH_DocumentObject
  {
    GH_ComponentParamServer Params { get; }
    string Message { get; set; }
  }

  public class GH_ComponentParamServer
  {
    public GH_ComponentParamServer(IGH_Component owner) { Owner = owner; }
    public IGH_Component Owner { get; private set; }
    public List<IGH_Param> Input { get; } = new List<IGH_Param>();
    public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    public int IndexOfInputParam(string name) { return Input.FindIndex(p => p.Name == name || p.NickName == name); }
    public int IndexOfOutputParam(string name) { return Output.FindIndex(p => p.Name == name || p.NickName == name); }
  }

  /// <summary>
  /// This stub declares only part of Grasshopper's IGH_DataAccess; members such as
  /// AbortComponentSolution are absent here, so code that calls them will not compile against it.
  /// </summary>
  public interface IGH_DataAccess
  {
    int Iteration { get; }
    bool GetData<T>(int index, ref T destination);
    bool GetData<T>(string name, ref T destination);
    bool GetDataList<T>(int index, List<T> list);
    bool GetDataList<T>(string name, List<T> list);
    bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
    bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo;
    bool SetData(int paramIndex, object data);
    bool SetData(string paramName, object data);
    bool SetDataList(int paramIndex, IEnumerable data);
    bool SetDataList(string paramName, IEnumerable data);
    bool SetDataTree(int paramIndex, IGH_Structure tree);
    GH_Path ParameterTargetPath(int paramIndex);
    void DisableGapLogic();
    void DisableGapLogic(int paramIndex);
  }

  public abstract class GH_Component : GH_ActiveObject, IGH_Component, IGH_PreviewObject, IGH_BakeAwareObject
  {
    protected GH_Component(string name, string nickname, string description, string category, string subCategory)
      : base(new GH_InstanceDescription(name, nickname, description, category, subCategory))
    {
      Params = new GH_ComponentParamServer(this);
      RegisterInputParams(new GH_InputParamManager(this));
      RegisterOutputParams(new GH_OutputParamManager(this));
    }

    public GH_ComponentParamServer Params { get; private set; }
    public override void CreateAttributes() { m_attributes = new Attributes.GH_ComponentAttributes(this); }
    public string Message { get; set; }
    public bool Hidden { get; set; }
    public virtual bool IsPreviewCapable { get { return true; } }

    protected abstract void RegisterInputParams(GH_InputParamManager pManager);
    protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
    protected abstract void SolveInstance(IGH_DataAccess DA);
    protected virtual void BeforeSolveInstance() { }
    protected virtual void AfterSolveInstance() { }

    /// <summary>Drops runtime messages and the data of the outputs (the inputs keep the data the host gave them).</summary>
    public override void ClearData()
    {
      base.ClearData();
      foreach (IGH_Param p in Params.Output) p.ClearData();
    }

    protected override IEnumerable<GH_ActiveObject> DownStreamObjects()
    {
      return Params.Output.SelectMany(p => p.Recipients).OfType<IGH_OwnedParam>().Select(r => r.Owner);
    }

    public override void CollectData()
    {
      Phase = GH_SolutionPhase.Collecting;
      foreach (IGH_Param p in Params.Input) p.CollectData();
      Phase = GH_SolutionPhase.Collected;
    }

    /// <summary>
    /// Solves the component: ClearData, input collection, BeforeSolveInstance, SolveInstance per iteration,
    /// AfterSolveInstance. Exceptions from SolveInstance become Error runtime messages.
    /// </summary>
    public override void ComputeData()
    {
      ClearData();
      if (Locked) { Phase = GH_SolutionPhase.Computed; return; }
      CollectData();
      bool missing = false;
      foreach (IGH_Param p in Params.Input)
        if (!p.Optional && p.VolatileDataCount == 0)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + p.NickName + " failed to collect data");
          missing = true;
        }
      if (missing) { Phase = GH_SolutionPhase.Computed; return; }
      Phase = GH_SolutionPhase.Computing;
      GH_DataAccess da = new GH_DataAccess(this);
      try
      {
        BeforeSolveInstance();
        List<IGH_Param> flowing = Params.Input.Where(p => p.Access != GH_ParamAccess.tree).ToList();
        int branches = Math.Max(1, flowing.Select(p => p.VolatileData.PathCount).DefaultIfEmpty(1).Max());
        for (int b = 0; b < branches; b++)
        {
          da.SetBranch(b);
          int count = 1;
          for (int i = 0; i < Params.Input.Count; i++)
            if (Params.Input[i].Access == GH_ParamAccess.item && da.Branch(i) != null) count = Math.Max(count, da.Branch(i).Count);
          for (int k = 0; k < count; k++)
          {
            da.Item = k;
            SolveInstance(da);
            da.Iteration++;
          }
        }
      }
      catch (Exception ex)
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + ex.Message);
        Phase = GH_SolutionPhase.Failed;
      }
      try { AfterSolveInstance(); }
      catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + ex.Message); }
      if (Phase != GH_SolutionPhase.Failed) Phase = GH_SolutionPhase.Computed;
    }

    public override bool AppendMenuItems(ToolStripDropDown menu)
    {
      base.AppendMenuItems(menu);
      Menu_AppendSeparator(menu);
      Menu_AppendItem(menu, "Preview", (s, e) => Hidden = !Hidden, true, !Hidden);
      Menu_AppendItem(menu, "Enabled", (s, e) => { Locked = !Locked; ExpireSolution(true); }, true, !Locked);
      // The Bake item gets no click handler in this stub, so choosing it does nothing, unlike
      // Grasshopper, which opens its bake dialog.
      Menu_AppendItem(menu, "Bake...", null, IsBakeCapable);
      return true;
    }
    protected override void AppendAdditionalMenuItems(ToolStripDropDown menu) { AppendAdditionalComponentMenuItems(menu); }
    protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }

    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      base.Write(writer);
      if (Message != null) writer.SetString("Message", Message);
      writer.SetBoolean("Hidden", Hidden);
      return true;
    }
    public override bool Read(GH_IO.Serialization.GH_IReader reader)
    {
      base.Read(reader);
      bool hidden = false;
      if (reader.TryGetBoolean("Hidden", ref hidden)) Hidden = hidden;
      return true;
    }

    private IEnumerable<IGH_Goo> OutputData() { return Params.Output.SelectMany(p => p.VolatileData.AllData(true)); }

    public virtual BoundingBox ClippingBox
    {
      get
      {
        BoundingBox box = BoundingBox.Empty;
        foreach (IGH_PreviewData d in OutputData().OfType<IGH_PreviewData>()) box.Union(d.ClippingBox);
        return box;
      }
    }
    public virtual void DrawViewportWires(IGH_PreviewArgs args)
    {
      if (Hidden || Locked) return;
      foreach (IGH_PreviewData d in OutputData().OfType<IGH_PreviewData>())
        d.DrawViewportWires(new GH_PreviewWireArgs(args.Viewport, args.Display, args.WireColour, args.DefaultCurveThickness));
    }
    public virtual void DrawViewportMeshes(IGH_PreviewArgs args)
    {
      if (Hidden || Locked) return;
      foreach (IGH_PreviewData d in OutputData().OfType<IGH_PreviewData>())
        d.DrawViewportMeshes(new GH_PreviewMeshArgs(args.Viewport, args.Display, args.ShadeMaterial));
    }

    public virtual bool IsBakeCapable { get { return OutputData().OfType<IGH_BakeAwareData>().Any(); } }
    public virtual void BakeGeometry(RhinoDoc doc, List<Guid> obj_ids) { BakeGeometry(doc, null, obj_ids); }
    public virtual void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids)
    {
      foreach (IGH_BakeAwareData d in OutputData().OfType<IGH_BakeAwareData>())
      {
        Guid id;
        if (d.BakeGeometry(doc, att ?? new ObjectAttributes(), out id) && id != Guid.Empty) obj_ids.Add(id);
      }
    }

    public abstract class GH_ParamManager
    {
      protected readonly GH_Component m_owner;
      protected GH_ParamManager(GH_Component owner) { m_owner = owner; }
      protected abstract List<IGH_Param> Target { get; }
      public int ParamCount { get { return Target.Count; } }
      public IGH_Param this[int index] { get { return Target[index]; } }

      public int AddParameter(IGH_Param parameter)
      {
        IGH_OwnedParam owned = parameter as IGH_OwnedParam;
        if (owned != null) owned.Owner = m_owner;
        Target.Add(parameter);
        return Target.Count - 1;
      }
      public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
      {
        parameter.Name = name; parameter.NickName = nickname; parameter.Description = description; parameter.Access = access;
        return AddParameter(parameter);
      }
      protected int Add<T>(GH_PersistentParam<T> p, string name, string nickname, string description, GH_ParamAccess access, object defaultValue) where T : class, IGH_Goo
      {
        int index = AddParameter(p, name, nickname, description, access);
        if (defaultValue != null) p.SetPersistentData(defaultValue);
        return index;
      }

      public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_GenericObject(), name, nickname, description, access); }
      public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Geometry(), name, nickname, description, access); }
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Number(), name, nickname, description, access, null); }
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Integer(), name, nickname, description, access, null); }
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_String(), name, nickname, description, access, null); }
      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Boolean(), name, nickname, description, access, null); }
      public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Vector(), name, nickname, description, access, null); }
      public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Point(), name, nickname, description, access, null); }
      public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Curve(), name, nickname, description, access, null); }
      public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Mesh(), name, nickname, description, access, null); }
      public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(new Param_Brep(), name, nickname, description, access, null); }
    }

    public class GH_InputParamManager : GH_ParamManager
    {
      public GH_InputParamManager(GH_Component owner) : base(owner) { }
      protected override List<IGH_Param> Target { get { return m_owner.Params.Input; } }
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double default_value) { return Add(new Param_Number(), name, nickname, description, access, default_value); }
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int default_value) { return Add(new Param_Integer(), name, nickname, description, access, default_value); }
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string default_value) { return Add(new Param_String(), name, nickname, description, access, default_value); }
      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool default_value) { return Add(new Param_Boolean(), name, nickname, description, access, default_value); }
      public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access, Vector3d default_value) { return Add(new Param_Vector(), name, nickname, description, access, default_value); }
      public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane default_value) { return Add(new Param_Plane(), name, nickname, description, access, default_value); }
    }

    public class GH_OutputParamManager : GH_ParamManager
    {
      public GH_OutputParamManager(GH_Component owner) : base(owner) { }
      protected override List<IGH_Param> Target { get { return m_owner.Params.Output; } }
      public void Register_MeshParam(string name, string nickname, string description) { AddMeshParameter(name, nickname, description, GH_ParamAccess.item); }
      public void Register_CurveParam(string name, string nickname, string description, GH_ParamAccess access) { AddCurveParameter(name, nickname, description, access); }
    }
  }

  /// <summary>The IGH_DataAccess a solving GH_Component hands to SolveInstance for one iteration.</summary>
  internal class GH_DataAccess : IGH_DataAccess
  {
    private readonly GH_Component m_component;
    private GH_Path m_path = new GH_Path(0);
    private IList[] m_branches;
    internal GH_DataAccess(GH_Component component) { m_component = component; }
    public int Iteration { get; internal set; }
    internal int Item { get; set; }
    internal IList Branch(int input) { return m_branches[input]; }

    internal void SetBranch(int b)
    {
      List<IGH_Param> inputs = m_component.Params.Input;
      m_branches = new IList[inputs.Count];
      int lead = -1;
      for (int i = 0; i < inputs.Count; i++)
      {
        IGH_Structure data = inputs[i].VolatileData;
        if (inputs[i].Access == GH_ParamAccess.tree || data.PathCount == 0) continue;
        GH_Path path = data.Paths[Math.Min(b, data.PathCount - 1)];
        m_branches[i] = data.get_Branch(path);
        if (lead < 0 || data.PathCount > inputs[lead].VolatileData.PathCount) { lead = i; m_path = path; }
      }
    }

    private int InputIndex(string name)
    {
      int i = m_component.Params.IndexOfInputParam(name);
      if (i < 0) throw new ArgumentException("No input parameter named " + name);
      return i;
    }
    private int OutputIndex(string name)
    {
      int i = m_component.Params.IndexOfOutputParam(name);
      if (i < 0) throw new ArgumentException("No output parameter named " + name);
      return i;
    }

    private bool Convert<T>(IGH_Param param, object goo, ref T destination)
    {
      if (goo == null) return false;
      object r;
      if (GH_Convert.TryConvert(goo, typeof(T), out r)) { destination = (T)r; return true; }
      string from = goo is IGH_Goo ? ((IGH_Goo)goo).TypeName : goo.GetType().Name;
      m_component.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + from + " to " + typeof(T).Name);
      return false;
    }

    public bool GetData<T>(int index, ref T destination)
    {
      IGH_Param p = m_component.Params.Input[index];
      IList branch = m_branches[index];
      if (p.Access == GH_ParamAccess.tree || branch == null || branch.Count == 0) return false;
      object item = p.Access == GH_ParamAccess.item ? branch[Math.Min(Item, branch.Count - 1)] : branch[0];
      return Convert(p, item, ref destination);
    }
    public bool GetData<T>(string name, ref T destination) { return GetData(InputIndex(name), ref destination); }

    public bool GetDataList<T>(int index, List<T> list)
    {
      IGH_Param p = m_component.Params.Input[index];
      IList branch = m_branches[index];
      list.Clear();
      if (p.Access == GH_ParamAccess.tree || branch == null || branch.Count == 0) return false;
      foreach (object item in branch)
      {
        T value = default(T);
        if (item == null || Convert(p, item, ref value)) list.Add(value);
      }
      return true;
    }
    public bool GetDataList<T>(string name, List<T> list) { return GetDataList(InputIndex(name), list); }

    public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
    {
      IGH_Param p = m_component.Params.Input[index];
      tree = p.VolatileData as GH_Structure<T>;
      if (tree != null) return true;
      tree = new GH_Structure<T>();
      foreach (GH_Path path in p.VolatileData.Paths)
      {
        List<T> branch = tree.EnsurePath(path);
        foreach (object item in p.VolatileData.get_Branch(path))
        {
          T value = default(T);
          if (item == null || Convert(p, item, ref value)) branch.Add(value);
        }
      }
      return true;
    }
    public bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo { return GetDataTree(InputIndex(name), out tree); }

    public bool SetData(int paramIndex, object data)
    {
      IGH_Param p = m_component.Params.Output[paramIndex];
      return p.AddVolatileData(m_path, p.VolatileData.get_Branch(m_path) == null ? 0 : p.VolatileData.get_Branch(m_path).Count, data);
    }
    public bool SetData(string paramName, object data) { return SetData(OutputIndex(paramName), data); }
    public bool SetDataList(int paramIndex, IEnumerable data) { return m_component.Params.Output[paramIndex].AddVolatileDataList(m_path, data); }
    public bool SetDataList(string paramName, IEnumerable data) { return SetDataList(OutputIndex(paramName), data); }
    public bool SetDataTree(int paramIndex, IGH_Structure tree) { return tree != null && m_component.Params.Output[paramIndex].AddVolatileDataTree(tree); }
    public GH_Path ParameterTargetPath(int paramIndex) { return new GH_Path(m_path); }
    /// <summary>
    /// Both DisableGapLogic overloads have empty bodies. Grasshopper normally puts a null in an
    /// output that an iteration leaves unset, and these calls turn that off. This stub never adds
    /// such nulls, so an unset output simply gets no item for that iteration, whether or not gap
    /// logic is disabled.
    /// </summary>
    public void DisableGapLogic() { }
    public void DisableGapLogic(int paramIndex) { }
  }
}
