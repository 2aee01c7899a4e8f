/*
 * Wraps the 2D area element type enum as goo and saves it by member name. Write stores the
 * ToString text under "AreaElemType" in a "ReferenceData" chunk. Read turns that text back into
 * the enum with Enum.Parse. Unknown or failing text falls back to WALL, the same value the
 * parameterless constructor uses. The support pattern wrapper reuses GH_SSIEnum and defaults to
 * NONE.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using System;
using System.Windows.Forms;
using Struct2DProp = ZenviNia.Structure.Props.Struct2DProp;

namespace ZenviNia.GH.Structure
{
    public class GH_AreaPropType : GH_Goo<Struct2DProp.PROP2DTYPE>
    {
        public GH_AreaPropType() : base()
        {
            Value = Struct2DProp.PROP2DTYPE.WALL;
        }

        internal GH_AreaPropType(Struct2DProp.PROP2DTYPE r) : base(r) { }

        internal GH_AreaPropType(GH_AreaPropType restr) : base(restr.Value) { }

        /// <summary>
        /// Enum.Parse is case-sensitive here. For example, a stored "wall" or a name missing from
        /// the enum throws, and the method returns WALL. Numeric text parses to that number even if
        /// no member has it.
        /// </summary>
        internal Struct2DProp.PROP2DTYPE Parse(string str)
        {
            try
            {
                return (Struct2DProp.PROP2DTYPE)(Enum.Parse(typeof(Struct2DProp.PROP2DTYPE), str));
            }
            catch (Exception )
            { }
            return Struct2DProp.PROP2DTYPE.WALL;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_AreaPropType(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription { get { return "Struct Area Element Type"; } }
        public override string TypeName { get { return "AreaElemType"; } }
        /// <summary>
        /// A missing chunk returns false and keeps the current value.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string myString = chunk.GetString("AreaElemType");
                Value = Parse(myString);

                return true;
            }
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("ReferenceData");
            chunk.SetString("AreaElemType",  ToString());
            return true;
        }
    }
    public class GH_AreaSupportPattern : GH_SSIEnum<ZenviNia.Structure.Props.Struct2dPropLoad.SUPPORTPATTERN>
    {
        /// <summary>
        /// A parameterless wrapper starts at NONE.
        /// </summary>
        public GH_AreaSupportPattern() : base(ZenviNia.Structure.Props.Struct2dPropLoad.SUPPORTPATTERN.NONE) {}
        public GH_AreaSupportPattern(ZenviNia.Structure.Props.Struct2dPropLoad.SUPPORTPATTERN v) : base(v) { }
    }
}
