/*
 * Defines the classes XmlSerializer maps onto a vehicle library document. A root VehicleLibrary
 * holds metadata, unit codes and vehicles, and each vehicle holds a named list of load entries
 * with positions, forces and moments. The attributes fix the XML names: no namespace on the root,
 * anonymous types, and array items named int, Vehicle and Loads. Every member is a plain
 * read-write property, so the numeric types chosen here decide which document values can be read.
 */
namespace ZenviNia.Structure.SpaceGass {

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class VehicleLibrary {
        
        private string nameField;
        
        /// <summary>
        /// Description is typed object rather than string, so callers must check its runtime type
        /// before using it as text.
        /// </summary>
        private object descriptionField;
        
        private bool standardField;
        
        private bool readOnlyField;
        
        /// <summary>
        /// A ushort holds only whole numbers from 0 to 65535, so any other version value fails to
        /// read.
        /// </summary>
        private ushort versionField;
        
        private sbyte[] unitsField;
        
        private SGVehicleLibraryVehicle[] vehiclesField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public bool Standard {
            get {
                return this.standardField;
            }
            set {
                this.standardField = value;
            }
        }
        
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        public ushort Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <summary>
        /// Each unit code is an element named int but is stored as an sbyte, so only values from
        /// -128 to 127 can be read.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("int", IsNullable=false)]
        public sbyte[] Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Vehicle", IsNullable=false)]
        public SGVehicleLibraryVehicle[] Vehicles {
            get {
                return this.vehiclesField;
            }
            set {
                this.vehiclesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SGVehicleLibraryVehicle {
        
        private string nameField;
        
        private VehicleLibraryVehicleLoads[] vehicleLoadsField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Each entry inside the VehicleLoads element is an element named Loads.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Loads", IsNullable=false)]
        public VehicleLibraryVehicleLoads[] VehicleLoads {
            get {
                return this.vehicleLoadsField;
            }
            set {
                this.vehicleLoadsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class VehicleLibraryVehicleLoads {
        
        /// <summary>
        /// X, Y and Fz are decimal and keep fractional values. Fx, Mx and Mz are byte (0 to 255)
        /// and Fy and My are sbyte (-128 to 127), so those five accept only whole numbers within
        /// their ranges.
        /// </summary>
        private decimal xField;
        
        private decimal yField;
        
        private byte fxField;
        
        private sbyte fyField;
        
        private decimal fzField;
        
        private byte mxField;
        
        private sbyte myField;
        
        private byte mzField;
        
        public decimal X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public decimal Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        public byte Fx {
            get {
                return this.fxField;
            }
            set {
                this.fxField = value;
            }
        }
        
        public sbyte Fy {
            get {
                return this.fyField;
            }
            set {
                this.fyField = value;
            }
        }
        
        public decimal Fz {
            get {
                return this.fzField;
            }
            set {
                this.fzField = value;
            }
        }
        
        public byte Mx {
            get {
                return this.mxField;
            }
            set {
                this.mxField = value;
            }
        }
        
        public sbyte My {
            get {
                return this.myField;
            }
            set {
                this.myField = value;
            }
        }
        
        public byte Mz {
            get {
                return this.mzField;
            }
            set {
                this.mzField = value;
            }
        }
    }
}
