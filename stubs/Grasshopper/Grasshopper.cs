// Stand-in for Grasshopper, Rhino's visual programming host (assembly Grasshopper, with GH_IO).
// Grasshopper can't be had here; the files of this folder hold only the types and members that ZenviNia's
// components call, written from their callers, so that a host can create and solve the components.
// This file holds the namespaces the first commit imports although it uses no type from them.
namespace Grasshopper.Special { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Special { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Geometry { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Geometry.Voronoi { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Graphs { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Parameters.Hints { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Types.Transforms { internal static class NamespaceAnchor { } }
