using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using Rhino.UI.Controls;

using ZenviNia.Structure.Utilities;
using ZenviNia.Utilities;
using ZenviNia.Structure.GSA.UI;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.GSA
{
}
