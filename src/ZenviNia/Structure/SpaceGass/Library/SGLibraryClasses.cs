/*
 * Holds a material library as plain settable properties and converts objects to and from XML text.
 * MaterialLibrary pairs library metadata with a list of unit codes and a list of Material entries.
 * Each Material carries elastic, Poisson, density, thermal and concrete-strength values.
 * Serializer creates a new XmlSerializer on every call. Deserialize applies two fixed text
 * replacements to the input before parsing, while Serialize writes the object as it is.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary>
    /// Both lists start null, so a caller or the XML reader must assign them before items are
    /// added. A public parameterless constructor and public read-write properties let XmlSerializer
    /// create and fill an instance.
    /// </summary>
    public class MaterialLibrary
    {
        private string name;
        private string description;
        private bool standard;
        private bool readOnly;
        private string version;
        /// <summary>
        /// Unit codes are kept as plain integers; nothing in this class checks or interprets them.
        /// </summary>
        private List<int> units;
        private List<Material> materials;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        public bool Standard
        {
            get
            {
                return this.standard;
            }
            set
            {
                this.standard = value;
            }
        }
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
            }
        }
        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }
        public List<int> Units
        {
            get
            {
                return this.units;
            }
            set
            {
                this.units = value;
            }
        }
        public List<Material> Materials
        {
            get
            {
                return this.materials;
            }
            set
            {
                this.materials = value;
            }
        }
    }

    /// <summary>
    /// One library entry. Values are stored exactly as assigned, with no unit conversion or range
    /// check, and any number left unset stays 0.
    /// </summary>
    public class Material
    {
        private string name;
        private double youngsModulus;
        private double poissonsRatio;
        private double massDensity;
        private double thermalCoefficient;
        private double concreteStrength;
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public double YoungsModulus
        {
            get
            {
                return this.youngsModulus;
            }
            set
            {
                this.youngsModulus = value;
            }
        }
        public double PoissonsRatio
        {
            get
            {
                return this.poissonsRatio;
            }
            set
            {
                this.poissonsRatio = value;
            }
        }
        public double MassDensity
        {
            get
            {
                return this.massDensity;
            }
            set
            {
                this.massDensity = value;
            }
        }
        public double ThermalCoefficient
        {
            get
            {
                return this.thermalCoefficient;
            }
            set
            {
                this.thermalCoefficient = value;
            }
        }
        public double ConcreteStrength
        {
            get
            {
                return this.concreteStrength;
            }
            set
            {
                this.concreteStrength = value;
            }
        }
    }

    public class Serializer
    {
        /// <summary>
        /// The input must not be null, because Replace is called on it. Every occurrence of one
        /// table string is deleted first, and only then is a second string swapped for a third. T
        /// must match the XML root element, otherwise XmlSerializer throws instead of returning.
        /// </summary>
        public T Deserialize<T>(string input) where T : class
        {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (System.IO.StringReader sr = new System.IO.StringReader(input.Replace(StringTable.GetString(13095), "").Replace(StringTable.GetString(12404), StringTable.GetString(12352))))
            {
                return (T)ser.Deserialize(sr);
            }
        }
        public string Serialize<T>(T ObjectToSerialize)
        {
            // The serializer is built from the runtime type rather than from T. A derived object
            // passed as a base T is therefore written with its own members, and a null argument
            // throws at GetType.
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(ObjectToSerialize.GetType());
            using (System.IO.StringWriter textWriter = new System.IO.StringWriter())
            {
                xmlSerializer.Serialize(textWriter, ObjectToSerialize);
                return textWriter.ToString();
            }
        }
    }
}
