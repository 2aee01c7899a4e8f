/*
 * Looks up a section property by name with valroLixUtil.findSection and outputs it as a
 * GH_StructPropSec. When the lookup returns null, the component raises an error message and
 * outputs nothing. Nothing is allocated here, so unlike the node and material components it keeps
 * no list to release.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class drariVoFindSectionPropertySS_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoFindSectionPropertySS_OBSOLETE()
        : base(valroLix.mPref + "FindSectionProp", "ggFSP", "Find Structural Section Property")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string profName = "";
            // The GetData result is not checked, so the lookup runs with whatever profName holds
            // afterwards.
            DA.GetData(0, ref profName);
            StructPropSec prop = valroLixUtil.findSection(profName);
            if (prop == null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, profName + " not recognized as a generated profile!");
                // Returning here leaves the output empty for this item, and the error message
                // names the text that was looked up.
                return;
            }
            DA.SetData(0, new GH_StructPropSec(prop));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{5DA0FE6E-6766-4A5B-A16B-FAD3675044DF}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
