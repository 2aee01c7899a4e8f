// Stand-in for Grasshopper.Kernel (Grasshopper): document objects, active objects, runtime messages, the document,
// menus (real WinForms items), preview/bake interfaces. No canvas: a host creates objects and solves them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  public enum GH_ParamAccess { item, list, tree }
  public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }
  public enum GH_DataMapping { None, Flatten, Graft }
  public enum GH_GetterResult { success, accept, cancel }
  public enum GH_ProcessStep { Prepare, PreProcess, Process, PostProcess }
  public enum GH_SolutionPhase { Blank, Collecting, Collected, Computing, Computed, Failed }

  [Flags]
  public enum GH_Exposure
  {
    hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16,
    quinary = 32, senary = 64, septenary = 128, obscure = 65536
  }

  public class GH_InstanceDescription
  {
    public GH_InstanceDescription(string name, string nickname, string description, string category, string subCategory)
    {
      Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
    }
    public string Name { get; set; }
    public string NickName { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
  }

  public interface IGH_DocumentObject
  {
    string Name { get; set; }
    string NickName { get; set; }
    string Description { get; set; }
    Guid InstanceGuid { get; }
    Guid ComponentGuid { get; }
    IGH_Attributes Attributes { get; set; }
    GH_Document OnPingDocument();
    void ExpireSolution(bool recompute);
  }

  public interface IGH_PreviewArgs
  {
    DisplayPipeline Display { get; }
    RhinoViewport Viewport { get; }
    Color WireColour { get; }
    DisplayMaterial ShadeMaterial { get; }
    int DefaultCurveThickness { get; }
  }

  public interface IGH_PreviewObject
  {
    bool Hidden { get; set; }
    bool IsPreviewCapable { get; }
    BoundingBox ClippingBox { get; }
    void DrawViewportWires(IGH_PreviewArgs args);
    void DrawViewportMeshes(IGH_PreviewArgs args);
  }

  public interface IGH_BakeAwareObject
  {
    bool IsBakeCapable { get; }
    void BakeGeometry(RhinoDoc doc, List<Guid> obj_ids);
    void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids);
  }

  public interface IGH_PreviewData
  {
    BoundingBox ClippingBox { get; }
    void DrawViewportWires(GH_PreviewWireArgs args);
    void DrawViewportMeshes(GH_PreviewMeshArgs args);
  }

  public interface IGH_BakeAwareData
  {
    bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid);
  }

  public class GH_PreviewWireArgs
  {
    public GH_PreviewWireArgs(RhinoViewport viewport, DisplayPipeline pipeline, Color color, int thickness)
    { Viewport = viewport; Pipeline = pipeline; Color = color; Thickness = thickness; }
    public RhinoViewport Viewport { get; private set; }
    public DisplayPipeline Pipeline { get; private set; }
    public Color Color { get; private set; }
    public int Thickness { get; private set; }
  }

  public class GH_PreviewMeshArgs
  {
    public GH_PreviewMeshArgs(RhinoViewport viewport, DisplayPipeline pipeline, DisplayMaterial material)
    { Viewport = viewport; Pipeline = pipeline; Material = material; }
    public RhinoViewport Viewport { get; private set; }
    public DisplayPipeline Pipeline { get; private set; }
    public DisplayMaterial Material { get; private set; }
  }

  public abstract class GH_DocumentObject : IGH_DocumentObject
  {
    protected IGH_Attributes m_attributes;

    protected GH_DocumentObject(GH_InstanceDescription tag)
    {
      Name = tag.Name; NickName = tag.NickName; Description = tag.Description; Category = tag.Category; SubCategory = tag.SubCategory;
      InstanceGuid = Guid.NewGuid();
    }
    public string Name { get; set; }
    public string NickName { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
    public Guid InstanceGuid { get; private set; }
    public abstract Guid ComponentGuid { get; }
    public virtual GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    protected virtual Bitmap Icon { get { return null; } }

    public IGH_Attributes Attributes
    {
      get { if (m_attributes == null) CreateAttributes(); return m_attributes; }
      set { m_attributes = value; }
    }
    public virtual void CreateAttributes() { m_attributes = new GH_Attributes<IGH_DocumentObject>(this); }

    public virtual GH_Document OnPingDocument() { return null; }
    /// <summary>
    /// Ignores recompute and does nothing in this stub; in Grasshopper, passing true makes the
    /// owning document run a new solution.
    /// </summary>
    public virtual void ExpireSolution(bool recompute) { }

    public virtual bool Write(GH_IWriter writer)
    {
      writer.SetGuid("InstanceGuid", InstanceGuid);
      writer.SetString("Name", Name ?? "");
      writer.SetString("NickName", NickName ?? "");
      return true;
    }
    public virtual bool Read(GH_IReader reader)
    {
      Guid g = Guid.Empty;
      string s = null;
      if (reader.TryGetGuid("InstanceGuid", ref g)) InstanceGuid = g;
      if (reader.TryGetString("NickName", ref s)) NickName = s;
      return true;
    }

    /// <summary>Fills a context menu the way Grasshopper does; the object's own items come from AppendAdditionalMenuItems.</summary>
    public virtual bool AppendMenuItems(ToolStripDropDown menu)
    {
      Menu_AppendItem(menu, NickName ?? Name).Enabled = false;
      Menu_AppendSeparator(menu);
      AppendAdditionalMenuItems(menu);
      return true;
    }
    protected virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }

    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text) { return Menu_AppendItem(menu, text, null, null, true, false); }
    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click) { return Menu_AppendItem(menu, text, click, null, true, false); }
    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, bool enabled) { return Menu_AppendItem(menu, text, click, null, enabled, false); }
    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, bool enabled, bool @checked) { return Menu_AppendItem(menu, text, click, null, enabled, @checked); }
    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, Image icon, bool enabled, bool @checked)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(text, icon);
      if (click != null) item.Click += click;
      item.Enabled = enabled;
      item.Checked = @checked;
      menu.Items.Add(item);
      return item;
    }
    public static ToolStripSeparator Menu_AppendSeparator(ToolStrip menu)
    {
      if (menu.Items.Count == 0 || menu.Items[menu.Items.Count - 1] is ToolStripSeparator) return null;
      ToolStripSeparator sep = new ToolStripSeparator();
      menu.Items.Add(sep);
      return sep;
    }
    public static GH_MenuCustomControl Menu_AppendCustomItem(ToolStrip menu, Control control, GH_MenuCustomControl.KeyDownEventHandler keydown, bool enabled, int width, bool closeOnEnter)
    {
      GH_MenuCustomControl custom = new GH_MenuCustomControl(menu, control, enabled, width);
      if (keydown != null) custom.KeyDown += keydown;
      custom.CloseOnEnter = closeOnEnter;
      return custom;
    }
  }

  public abstract class GH_ActiveObject : GH_DocumentObject
  {
    private readonly SortedDictionary<GH_RuntimeMessageLevel, List<string>> m_messages = new SortedDictionary<GH_RuntimeMessageLevel, List<string>>();
    protected GH_ActiveObject(GH_InstanceDescription tag) : base(tag) { }
    public bool Locked { get; set; }
    public GH_SolutionPhase Phase { get; set; }
    public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
    {
      if (!m_messages.ContainsKey(level)) m_messages[level] = new List<string>();
      if (!m_messages[level].Contains(text)) m_messages[level].Add(text);
    }
    public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
    {
      return m_messages.ContainsKey(level) ? m_messages[level].ToList() : new List<string>();
    }
    public void ClearRuntimeMessages() { m_messages.Clear(); }

    /// <summary>Drops runtime messages and the object's output data.</summary>
    public virtual void ClearData() { ClearRuntimeMessages(); Phase = GH_SolutionPhase.Blank; }
    public virtual void CollectData() { }
    public virtual void ComputeData() { }
    public override void ExpireSolution(bool recompute)
    {
      ClearData();
      ExpireDownStreamObjects();
      base.ExpireSolution(recompute);
    }
    public void ExpireDownStreamObjects()
    {
      foreach (GH_ActiveObject obj in DownStreamObjects())
        if (obj.Phase != GH_SolutionPhase.Blank) obj.ExpireSolution(false);
    }
    protected virtual IEnumerable<GH_ActiveObject> DownStreamObjects() { return Enumerable.Empty<GH_ActiveObject>(); }
  }

  /// <summary>A document. The host solves its objects itself and places none in a document: OnPingDocument gives null.</summary>
  public class GH_Document
  {
    public string FilePath { get; set; }
    /// <summary>
    /// Fixed at PostProcess in this stub, whereas Grasshopper reports the step of a solution that
    /// is running.
    /// </summary>
    public GH_ProcessStep SolutionState { get; } = GH_ProcessStep.PostProcess;
    /// <summary>
    /// Does nothing here, unlike Grasshopper, which solves the document's objects; in this stub a
    /// host has to call ComputeData on each object itself.
    /// </summary>
    public void NewSolution(bool expireAllObjects) { }
  }
}
