/*
 * Defines three hidden section property components, and each one passes to
 * ggCreateSectionProperty.solveSection the positions of the inputs it registers. They differ in
 * their inputs. The first has library, mark and flip but no parameters input. The second takes a
 * single name input and derives from valroLixComp with an explicit category and subcategory. On
 * ClearData, both release every section property in mExistData, then empty the list and call the
 * base method.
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
    /// <summary>
    /// Has six inputs and no section property parameters input, unlike the component with seven.
    /// </summary>
    public class drariVoCreateSectionPropertySS2_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoCreateSectionPropertySS2_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        public override void ClearData()
        {
            // Each held property is released before the list is cleared; clearing first would
            // leave nothing to release.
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
            pManager.AddBooleanParameter("Flip", "F", "Flip not implemented yet in Rhino/GH", GH_ParamAccess.item, false);
            // Only Library and Mark are optional; Low Prop ID and Flip have defaults, while
            // Profile and Material must be wired.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// Indices 2, 3 and 4 are the Mark, Material and Low Prop ID positions; -1 marks that this
        /// component has no parameters input.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) { ggCreateSectionProperty.solveSection(this, DA, 2, 3, 4, -1); }
        public override Guid ComponentGuid { get { return new Guid("{F33AE552-EDEA-41a6-B5C5-02C66F38A600}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }

    /// <summary>
    /// Oldest hidden section property variant. It derives from valroLixComp and passes category and
    /// subcategory explicitly.
    /// </summary>
    public class drariVoCreateSectionPropertySS_OBSOLETE : valroLixComp
    {
        /// <summary>
        /// Category and subcategory come from valroLix and are passed to the valroLixComp
        /// constructor explicitly.
        /// </summary>
        public drariVoCreateSectionPropertySS_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property", valroLix.mGHCat, valroLix.mGHSubCat) { }
        /// <summary>
        /// Lets a subclass choose all five naming values, including category and subcategory.
        /// </summary>
        public drariVoCreateSectionPropertySS_OBSOLETE(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        public override void ClearData()
        {
            // Each held property is released before the list is cleared; clearing first would
            // leave nothing to release.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            // This component takes a single Name input where the others take Library and Mark.
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);
            // Only Name is optional; Low Prop ID has a default, while Profile and Material must be
            // wired.
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }

        /// <summary>
        /// Indices 1, 2 and 3 are the Name, Material and Low Prop ID positions; -1 marks that no
        /// parameters input exists.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) { ggCreateSectionProperty.solveSection(this, DA, 1, 2, 3, -1); }
        /// <summary>
        /// Each class has its own GUID, so saved definitions resolve to the right one.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{876e037b-71a9-473a-b956-657d1852f101}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }

    }
}
#pragma warning restore CS1591
