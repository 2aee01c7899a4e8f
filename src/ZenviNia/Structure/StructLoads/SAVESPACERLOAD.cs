/*
 * Chooses where spacer forces are saved: to the element, to the spacer or nowhere; the default
 * saves to the element.
 */
using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using Rhino.UI.Controls;

using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.GSA.UI;

namespace ZenviNia.Structure.StructLoads
{
    public enum SAVESPACERLOAD { SAVE_SPACER_FORCE_TO_ELEM, SAVE_SPACER_FORCE_TO_SPACER, SAVE_SPACER_FORCE_TO_NONE }
}
