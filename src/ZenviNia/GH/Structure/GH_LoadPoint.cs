/*
 * Provides Grasshopper goo wrappers for alignment points, alignments, vehicle paths, user vehicles
 * and vehicle axles. The alignment-point and axle wrappers hold their values directly as GH_Goo,
 * always report themselves valid, and build a value in their parameterless constructors. The
 * alignment, path and user-vehicle wrappers inherit their behaviour from GH_StructObj. User
 * vehicles also expose their ID through IGH_MovingLoadDefine.
 */
using System;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_StructAlignPoint : GH_Goo<AlignmentPoint>
    {
        public GH_StructAlignPoint() : base()
        {
            // Gives a parameterless goo a value to hold.
            Value = new AlignmentPoint(0, 0);
        }

        public GH_StructAlignPoint(AlignmentPoint p) : base(p) { }

        public GH_StructAlignPoint(GH_StructAlignPoint p) : base(p)
        {
        }
        public GH_StructAlignPoint DuplicateAlignmentPoint()
        {
            return new GH_StructAlignPoint(this);
        }
        /// <summary>
        /// Tabs in the point's text are turned into spaces, so the text displays on one line
        /// without tab gaps.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString().Replace("\t"," ");
        }
        public override bool IsValid
        {
            get { return true; }
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateAlignmentPoint();
        }

        public override string TypeDescription { get { return "Structural Alignment Point"; } }
        public override string TypeName { get { return "StrAlignPt"; } }
    }
    public class GH_StructAlignment : GH_StructObj
    {
        public GH_StructAlignment() : base() { }
        public GH_StructAlignment(Alignment a) : base(a) { }
    }
    public class GH_StructPath : GH_StructObj
    {
        public GH_StructPath() : base() { }
        public GH_StructPath(PathVehicle p) : base(p) { }
    }
    public class GH_StructUserVehicle : GH_StructObj, IGH_MovingLoadDefine
    {
        public GH_StructUserVehicle() : base() { }
        public GH_StructUserVehicle(UserVehicle v) : base(v) { }
        /// <summary>
        /// Reads the ID from the wrapped vehicle.
        /// </summary>
        public int ID { get { return Value.ID; } }
    }

    public class GH_StructVechicleAxle : GH_Goo<VehicleAxle>
    {
        public GH_StructVechicleAxle() : base()
        {
            // Gives a parameterless goo a value to hold.
            Value = new VehicleAxle(0, 0, 0, 0);
        }

        public GH_StructVechicleAxle(VehicleAxle a) : base(a) { }

        public GH_StructVechicleAxle(GH_StructVechicleAxle a) : base(a)
        {
        }
        public GH_StructVechicleAxle DuplicateVechicleAxle()
        {
            return new GH_StructVechicleAxle(this);
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override bool IsValid
        {
            get { return true; }
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateVechicleAxle();
        }

        public override string TypeDescription { get { return "Structural Vechicle Axle"; } }
        public override string TypeName { get { return "StrVhclAxl"; } }
    }
}
