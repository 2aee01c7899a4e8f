/*
 * Wraps structural materials as goo. The standard material is saved as text under "StructMaterial"
 * in a "ReferenceData" chunk and is read back with StructMaterialElasticIso.Parse using fresh
 * default ScaleFactors. A stored material therefore round-trips only if its ToString text is
 * something that parser accepts. The fabric material keeps nothing on save: Write stores no data
 * and Read reports failure.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using System;
using System.Windows.Forms;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_StructMaterial : GH_Goo<ZenviNia.Structure.StructMaterial>
    {
        public GH_StructMaterial() : base() { }
        internal GH_StructMaterial(StructMaterial r) : base(r) { }
        internal GH_StructMaterial(GH_StructMaterial restr) : base(restr) { }

        public override string ToString()
        {
            // Calls ToString on Value directly; Write below checks for null before using this.
            return Value.ToString();
        }
        /// <summary>
        /// Any parse failure is caught and turned into null, so a bad stored string leaves the goo
        /// holding no material.
        /// </summary>
        internal StructMaterial Parse(string str)
        {
            try
            {
                return StructMaterialElasticIso.Parse(str, new StructureModel.ScaleFactors());
            }
            catch (Exception )
            {
            }
            return null;
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructMaterial(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription { get { return "Standard Structural Material"; } }
        public override string TypeName { get { return "StrMat"; } }
        /// <summary>
        /// When the chunk is missing, Read returns false and leaves Value unchanged. When it
        /// exists, Read returns true even if parsing gave null.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if(chunk!=null)
            {
                string myString = chunk.GetString("StructMaterial");
                Value = Parse(myString);
                return true;
            }
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("ReferenceData");
            // An empty material is saved as an empty string, which Parse later turns into null.
            chunk.SetString("StructMaterial", Value == null ? string.Empty : ToString());
            return true;
        }
    }
    public class GH_StructFabricMaterial : GH_Goo<StructMaterialFabric>
    {
        public GH_StructFabricMaterial() : base()
        {
            // Starts from a new fabric material so Value is not null.
            Value = new StructMaterialFabric();
        }
        internal GH_StructFabricMaterial(StructMaterialFabric r) : base(r) { }

        public override string TypeDescription { get { return "Fabric Structural Material"; } }
        public override string TypeName { get { return "StrFabMat"; } }

        internal GH_StructFabricMaterial(GH_StructFabricMaterial restr) : base(restr) { }

        internal StructMaterialFabric Parse(string str)
        {
            return null;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructFabricMaterial(this);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Nothing is stored for this type, so reading always reports failure.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
}
