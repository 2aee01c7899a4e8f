// Stand-in for Grasshopper's GUI side (Grasshopper, Grasshopper.GUI, Grasshopper.GUI.Canvas, attributes): plain
// types without drawing; there is no canvas here (Instances.ActiveCanvas is null). Custom menu controls are real
// WinForms items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace Grasshopper
{
  public static class Instances
  {
    private static readonly GH_DocumentServer s_server = new GH_DocumentServer();
    public static GH_Canvas ActiveCanvas { get { return null; } }
    public static GH_DocumentServer DocumentServer { get { return s_server; } }
  }

  /// <summary>Grasshopper's application settings; the first commit only names the type (an alias).</summary>
  public static class CentralSettings { }
}

namespace Grasshopper.Kernel
{
  public class GH_DocumentServer : IEnumerable<GH_Document>
  {
    private readonly List<GH_Document> m_docs = new List<GH_Document>();
    public int DocumentCount { get { return m_docs.Count; } }
    public GH_Document this[int index] { get { return m_docs[index]; } }
    public void AddDocument(GH_Document doc) { if (!m_docs.Contains(doc)) m_docs.Add(doc); }
    public void RemoveDocument(GH_Document doc) { m_docs.Remove(doc); }
    public IEnumerator<GH_Document> GetEnumerator() { return m_docs.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public interface IGH_Attributes
  {
    IGH_DocumentObject DocObject { get; }
    IGH_Attributes Parent { get; set; }
    RectangleF Bounds { get; set; }
    PointF Pivot { get; set; }
    bool Selected { get; set; }
    void ExpireLayout();
    void PerformLayout();
    void RenderToCanvas(GH_Canvas canvas, GH_CanvasChannel channel);
    GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e);
    GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e);
    GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e);
  }

  public class GH_Attributes<T> : IGH_Attributes where T : class, IGH_DocumentObject
  {
    public GH_Attributes(T owner) { Owner = owner; Bounds = new RectangleF(0, 0, 50, 20); }
    public T Owner { get; private set; }
    public IGH_DocumentObject DocObject { get { return Owner; } }
    public IGH_Attributes Parent { get; set; }
    public RectangleF Bounds { get; set; }
    public PointF Pivot { get; set; }
    public bool Selected { get; set; }
    public virtual void ExpireLayout() { }
    public void PerformLayout() { Layout(); }
    protected virtual void Layout() { }
    public void RenderToCanvas(GH_Canvas canvas, GH_CanvasChannel channel) { }
    protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }
    public virtual GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
    public virtual GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
    public virtual GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
  }
}

namespace Grasshopper.Kernel.Attributes
{
  public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
  {
    public GH_ComponentAttributes(IGH_Component component) : base(component) { }
    protected override void Layout()
    {
      int rows = Math.Max(Math.Max(Owner.Params.Input.Count, Owner.Params.Output.Count), 1);
      Bounds = new RectangleF(Pivot.X - 50, Pivot.Y - rows * 10, 100, rows * 20);
    }
  }
}

namespace Grasshopper.GUI
{
  /// <summary>Hosts a WinForms control inside a context menu and forwards its key presses.</summary>
  public class GH_MenuCustomControl
  {
    public delegate void KeyDownEventHandler(GH_MenuCustomControl sender, KeyEventArgs e);
    public event KeyDownEventHandler KeyDown;
    public GH_MenuCustomControl(ToolStrip menu, Control control, bool enabled, int width)
    {
      Control = control;
      control.Enabled = enabled;
      if (width > 0) control.Width = width;
      Item = new ToolStripControlHost(control);
      menu.Items.Add(Item);
      control.KeyDown += (s, e) =>
      {
        if (KeyDown != null) KeyDown(this, e);
        ToolStripDropDown drop = menu as ToolStripDropDown;
        if (CloseOnEnter && e.KeyCode == Keys.Return && drop != null) drop.Close();
      };
    }
    public Control Control { get; private set; }
    public ToolStripControlHost Item { get; private set; }
    public bool CloseOnEnter { get; set; }
  }

  public class GH_CanvasMouseEvent
  {
    public GH_CanvasMouseEvent(MouseButtons button, PointF canvasLocation) { Button = button; CanvasLocation = canvasLocation; }
    public MouseButtons Button { get; private set; }
    public PointF CanvasLocation { get; private set; }
    public float CanvasX { get { return CanvasLocation.X; } }
    public float CanvasY { get { return CanvasLocation.Y; } }
  }
}

namespace Grasshopper.GUI.Canvas
{
  public enum GH_CanvasChannel { First = 0, Groups = 10, Wires = 20, Objects = 30, Overlay = 40, Last = 100 }
  public enum GH_Palette { Normal, Hidden, Locked, Grey, Black, White, Pink, Blue, Brown, Warning, Error, Transparent }
  public enum GH_ObjectResponse { Ignore, Capture, Release, Handled }

  public class GH_Canvas
  {
    public GH_Document Document { get; set; }
    public void Refresh() { }
  }

  /// <summary>A rounded box as Grasshopper draws buttons and labels with; here it only keeps its layout.</summary>
  public class GH_Capsule : IDisposable
  {
    private GH_Capsule(RectangleF box, RectangleF textBox, GH_Palette palette, string text) { Box = box; TextBox = textBox; Palette = palette; Text = text; }
    public RectangleF Box { get; private set; }
    public RectangleF TextBox { get; private set; }
    public GH_Palette Palette { get; private set; }
    public string Text { get; private set; }
    public static GH_Capsule CreateCapsule(RectangleF box, GH_Palette palette) { return new GH_Capsule(box, box, palette, null); }
    public static GH_Capsule CreateTextCapsule(RectangleF box, RectangleF textbox, GH_Palette palette, string text, int radius, int highlight)
    { return new GH_Capsule(box, textbox, palette, text); }
    public void Render(Graphics graphics, bool selected, bool locked, bool hidden) { }
    public void Dispose() { }
  }
}
