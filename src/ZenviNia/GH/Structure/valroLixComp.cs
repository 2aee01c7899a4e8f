using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component base; mExistData holds the ids a solve allocated, which the subclass's ClearData
    /// releases.
    /// </summary>
    public abstract class valroLixComp : GH_Component
    {
        internal List<int> mExistData = new List<int>();
        public valroLixComp(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        internal static bool isActiveRhinoImperial()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            return doc != null && (doc.ModelUnitSystem == UnitSystem.Inches || doc.ModelUnitSystem == UnitSystem.Feet);
        }
    }
}
