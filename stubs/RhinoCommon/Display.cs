// Stand-in for the Rhino 8 host SDK (RhinoCommon): display pipeline, UI and runtime helpers. There is
// no viewport or main window here: drawing does nothing and the main window is null.
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public class DisplayMaterial
    {
    }

    public class RhinoViewport
    {
    }

    public class DisplayPipeline
    {
        public void DrawCurve(Curve curve, Color color, int thickness) { }
        public void DrawMeshWires(Mesh mesh, Color color, int thickness) { }
        public void DrawMeshShaded(Mesh mesh, DisplayMaterial material) { }
        public void DrawMeshFalseColors(Mesh mesh) { }
    }
}

namespace Rhino.UI
{
    public static class RhinoEtoApp
    {
        public static Eto.Forms.Window MainWindow => null;
    }
}

namespace Rhino.UI.Controls
{
    internal static class NamespaceMarker { }
}

namespace Rhino.NodeInCode
{
    internal static class NamespaceMarker { }
}

namespace Rhino.Runtime
{
    public static class HostUtils
    {
        public static void DisplayOleAlerts(bool display) { }
    }
}
