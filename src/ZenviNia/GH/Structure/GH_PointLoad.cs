/*
 * Wraps a structural point load so Grasshopper can carry it through parameters and wires, showing
 * it by its own text form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_PointLoad : GH_Goo<ZenviNia.Structure.StructLoads.IStructPointLoad>
    {
        public GH_PointLoad(ZenviNia.Structure.StructLoads.IStructPointLoad pl) { Value = pl; }
        /// <summary>
        /// Copies only the reference, so the duplicate and the source share one load object.
        /// </summary>
        public GH_PointLoad(GH_PointLoad pl) { Value = pl.Value; }
        public GH_PointLoad DuplicatePointLoad() { return new GH_PointLoad(this); }
        public override IGH_Goo Duplicate() { return DuplicatePointLoad(); }
        /// <summary>
        /// Reports valid for every value, including a null load.
        /// </summary>
        public override bool IsValid
        {
            get { return true; }
        }
        public override string ToString()
        {
            // A null load shows as an empty string rather than throwing.
            return Value != null ? Value.ToString() : "";
        }
        public override string TypeDescription
        {
            get { return "Structural List"; }
        }
        public override string TypeName
        {
            get { return "StrList"; }
        }
    }
}
