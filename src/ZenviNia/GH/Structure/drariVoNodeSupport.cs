/*
 * Builds a StructNodeSupport from six stiffness values, one for each of the X, Y, Z, XX, YY and ZZ
 * directions, and outputs it as a GH_NodeSupport. The node components read that type from their
 * Spring Support input. Nothing is allocated or registered here, so this component has no
 * ClearData override.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class drariVoNodeSupport : valroLixCompStructureAttributes
    {
        public drariVoNodeSupport()
        : base(valroLix.mPref + "NodeSupport", "ggNS", "Create Node Support")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Support X", "X", "Support X Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Y", "Y", "Support Y Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Z", "Z", "Support Z Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support XX", "XX", "Support XX Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support YY", "YY", "Support YY Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support ZZ", "ZZ", "Support ZZ Direction", GH_ParamAccess.item, 0);
            // All six inputs are optional and default to 0, so an unconnected input gives zero
            // stiffness in that direction; connecting only Z = 1e6 gives (0, 0, 1e6, 0, 0, 0).
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("NodeSupport", "S", "Node Support", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double stiffnessX = 0;
            double stiffnessY = 0;
            double stiffnessZ = 0;
            double stiffnessXX = 0;
            double stiffnessYY = 0;
            double stiffnessZZ = 0;
            // The input indexes map one-to-one, in order, onto the constructor arguments below, so
            // reordering the inputs or the arguments breaks the pairing.
            DA.GetData(0, ref stiffnessX);
            DA.GetData(1, ref stiffnessY);
            DA.GetData(2, ref stiffnessZ);
            DA.GetData(3, ref stiffnessXX);
            DA.GetData(4, ref stiffnessYY);
            DA.GetData(5, ref stiffnessZZ);
            GH_NodeSupport support = new GH_NodeSupport(new StructNodeSupport(stiffnessX, stiffnessY, stiffnessZ, stiffnessXX, stiffnessYY, stiffnessZZ));
            DA.SetData(0, support);
        }
        /// <summary>
        /// The output is a plain value with no geometry, and the component reports that it cannot
        /// bake.
        /// </summary>
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid
        {
            // Fixed identity used to match saved instances to this class.
            get { return new Guid("{2A60DE83-5255-4EAD-BC9E-9525C5AF5A79}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mNodeSupport; } }
    }
}
