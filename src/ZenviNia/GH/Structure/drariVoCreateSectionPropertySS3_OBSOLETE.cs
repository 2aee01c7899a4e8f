/*
 * Creates a section property from a profile, library, mark, material, starting property ID, flip
 * flag and section property parameters, and hands all the work to
 * ggCreateSectionProperty.solveSection along with the input positions it should read. ClearData
 * releases every property held in mExistData before emptying that list, which ties the lifetime of
 * those properties to the component's data.
 */
#pragma warning disable CS1591
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using System;

using Rhino.Geometry;

using GH_IO.Serialization;
using ZenviNia.Structure.Props;
using ZenviNia.Structure;
using ZenviNia.Structure.Exceptions;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateSectionPropertySS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoCreateSectionPropertySS3_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Section Property") { }
        /// <summary>
        /// Lets a subclass supply its own name, nickname and description.
        /// </summary>
        public drariVoCreateSectionPropertySS3_OBSOLETE(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        public override void ClearData()
        {
            // Each held property is passed to releaseSectionProperty before the list is emptied;
            // clearing first would leave nothing to release.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Library", "L", "Library", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Mark", "M", "Mark", GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);
            // Flip defaults to false, so it always yields a value.
            pManager.AddBooleanParameter("Flip", "F", "Flip not implemented yet in Rhino/GH", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Section Prop Params", "PP", "Cross Section Parameters", GH_ParamAccess.item);

            // Library, Mark and Section Prop Params are optional; Profile and Material have no
            // default and are not optional.
            pManager[1].Optional = pManager[2].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Section Property ", "P", "Section Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// The four numbers are the positions of the Mark (2), Material (3), Low Prop ID (4) and
        /// Section Prop Params (6) inputs registered above, so reordering inputs requires updating
        /// them.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) { ggCreateSectionProperty.solveSection(this, DA, 2, 3, 4, 6); }
        public override Guid ComponentGuid { get { return new Guid("{98F268CA-F6AD-48E8-A711-4F4755B0DA46}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }

    }
}
#pragma warning restore CS1591
