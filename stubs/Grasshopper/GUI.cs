// Stand-in for Grasshopper's GUI side (Grasshopper, Grasshopper.GUI, Grasshopper.GUI.Canvas, attributes): plain
// types without drawing; there is no canvas here. Custom menu controls are real
// WinForms items.
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace Grasshopper
{
  /// <summary>Grasshopper's application settings; the first commit only names the type (an alias).</summary>
  public static class CentralSettings { }
}

namespace Grasshopper.Kernel
{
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
    /// <summary>
    /// Draws nothing in this stub, unlike Grasshopper, which paints the object on the given canvas
    /// channel.
    /// </summary>
    public void RenderToCanvas(GH_Canvas canvas, GH_CanvasChannel channel) { }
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
    /// <summary>
    /// Gives a fixed box, 100 wide and 20 per row, centred on Pivot; rows is the longer of the
    /// input and output lists, at least one. With 3 inputs and 1 output the box is 60 high and
    /// starts at Pivot.Y - 30. Grasshopper instead sizes the box from the component's parameter
    /// names.
    /// </summary>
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
  }
}

namespace Grasshopper.GUI.Canvas
{
  public enum GH_CanvasChannel { First = 0, Groups = 10, Wires = 20, Objects = 30, Overlay = 40, Last = 100 }
  public enum GH_ObjectResponse { Ignore, Capture, Release, Handled }

  public class GH_Canvas
  {
  }
}
