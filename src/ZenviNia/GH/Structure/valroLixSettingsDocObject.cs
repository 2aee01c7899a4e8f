using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Settings kept per Grasshopper document (bake options: application path, version, moving
    /// load settings), shared by its bake, solve and import components.
    /// </summary>
    public class valroLixSettingsDocObject
    {
        static Dictionary<object, valroLixSettingsDocObject> mDocs = new Dictionary<object, valroLixSettingsDocObject>();
        internal StructureAnalysisModel.BakeOptions BakeOptions = new StructureAnalysisModel.BakeOptions();
        public static valroLixSettingsDocObject EnsureSettings(GH_Component comp)
        {
            return EnsureSettings(comp.OnPingDocument());
        }
        public static valroLixSettingsDocObject EnsureSettings(GH_Document doc)
        {
            object key = doc ?? (object)mDocs;
            valroLixSettingsDocObject s;
            if (!mDocs.TryGetValue(key, out s))
                mDocs[key] = s = new valroLixSettingsDocObject();
            return s;
        }
    }
}
