/*
 * Collects the steel member design options into one SGSteelMemberDesignOptions value and outputs
 * it wrapped in GH_SteelMemberDesignAtts. Inputs are registered in a fixed order, and
 * SolveInstance reads them back by the same indices, so registration and reading must change
 * together. Enum-valued inputs arrive as plain integers and are cast straight to their enum types.
 * C# does not check such a cast, so an out-of-range integer becomes an unnamed enum value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ggST = ZenviNia.Structure.SpaceGass.SGSteelMemberGroup;

namespace ZenviNia.GH.Structure
{
    public class drariVoSteelDesignMemberAtts : valroLixCompStructureAttributes
    {
        public drariVoSteelDesignMemberAtts() : base(valroLix.mPref + "SteelDesignMemberAtts", "ggSDA", "SpaceGass Design Member Group Design Attributes")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("High Strength", "S", "Use High Strength Grade. Default is false", GH_ParamAccess.item, false);
            pManager.AddTextParameter("ScanCode", "C", "SpaceGass Scan Code for Design. Maximum of 4 Characters. Refer to SpaceGass for ScancCode Options" , GH_ParamAccess.item, "A");
            pManager.AddBooleanParameter("Consider Eccentricity", "E", "Consider eccentricities when performing design check. Dafualt is false", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Design for Depth", "D", "Perform Design based on member depth rather than weight reduction", GH_ParamAccess.item, false);
            // Each enum's names are added to the input description through summarizeEnum. Each
            // names array is reused for the next enum.
            string[] names = Enum.GetNames(typeof(ggST.SGANGLESECTIONTYPE));
            pManager.AddIntegerParameter("Angle Type", "A", "Angle Type to be used when performing design/checks on angles." + valroLixBasic.summarizeEnum(names) + "A = Single angle, S = Double angle with short legs connected, L = Double angle with long legs connected or X = Double starred angle. This is used when an angle section is being checked.", GH_ParamAccess.item, 0);
            names = Enum.GetNames(typeof(ggST.SGENDCONNECTIONTYPE));
            pManager.AddIntegerParameter("Connection Type", "C", "End Connection Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // The index passed here must equal the position of the connection-type input. The same
            // holds for indices 8, 9 and 10 below, so inserting an input earlier shifts all of
            // them.
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);
            pManager.AddIntegerParameter("Max No Bolts", "B", "Maximum No. of Bolts in The Section", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Typ Bolt Dia", "D", "Typical Bolt Diameter in mm", GH_ParamAccess.item, 20);
            names = Enum.GetNames(typeof(ggST.SGNZSEISMICCATEGORY));
            pManager.AddIntegerParameter("NZ Seismic Category", "C", "NZ Seismic Category of Member. If Applicable" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, names);
            names = Enum.GetNames(typeof(ggST.SGISSEISMICCATEGORY));
            pManager.AddIntegerParameter("IS Seismic Category", "C", "NZ Seismic Category of Member. If Applicable" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, names);
            names = Enum.GetNames(typeof(ggST.SGMEMBERTYPE));
            pManager.AddIntegerParameter("Seismic Member Type", "T", "Seismic Member Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, names);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Member Design Atts", "DG", "Space Gass Member Design Group Parameters", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The locals start at the same values as the registered defaults.
            bool highStrength = false;
            string scanCode = "A";
            int nzCat = 0; int isCat = 0; int mType = 0; int connType = 0; int angleType = 0; int maxBolts = 0;
            bool eCons = false;
            bool dDepth = false;
            double boltDia = 20;

            DA.GetData(0, ref highStrength);
            DA.GetData(1, ref scanCode);
            // An over-long scan code only raises a warning. The full string is still passed into
            // the options.
            if(scanCode.Length > 4) AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Scancode length of Maximum of 4 Characters");
            DA.GetData(2, ref eCons);
            DA.GetData(3, ref dDepth);
            DA.GetData(4, ref angleType);
            DA.GetData(5, ref connType);
            DA.GetData(6, ref maxBolts);
            DA.GetData(7, ref boltDia);
            DA.GetData(8, ref nzCat);
            DA.GetData(9, ref isCat);
            DA.GetData(10, ref mType);

            // The constructor takes the depth flag before the eccentricity flag, the reverse of
            // their input order. The angle, connection, seismic category and member type integers
            // are cast unchecked to their enum types.
            ggST.SGSteelMemberDesignOptions op = new ggST.SGSteelMemberDesignOptions(highStrength, scanCode, dDepth, eCons, (ggST.SGANGLESECTIONTYPE)angleType, (ggST.SGENDCONNECTIONTYPE)connType, maxBolts, boltDia, (ggST.SGNZSEISMICCATEGORY)nzCat, (ggST.SGISSEISMICCATEGORY)isCat, (ggST.SGMEMBERTYPE)mType);
        
            DA.SetData(0, new GH_SteelMemberDesignAtts(op));
        }

        /// <summary>
        /// Serialisation adds nothing beyond the base component.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer )        {            return base.Write(writer);        }
        public override Guid ComponentGuid { get { return new Guid("{393C610F-908C-44A2-8D77-CF9C81C1174E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
