/*
 * Grasshopper components that build structural data for SpaceGass models: filters from sections or
 * members, section property modifier factors, explicit section properties, standard library
 * profiles, and struct lists imported from filter text. Each component that calls a valroLixUtil
 * allocate method works the same way. Its SolveInstance reads the inputs, allocates the object,
 * records the returned ID in the inherited mExistData and outputs a Goo wrapper. Its ClearData
 * passes each recorded ID to the matching valroLixUtil release method, empties mExistData, then
 * calls the base ClearData, so allocations last only until the next clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Rhino;
using Rhino.Runtime;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel.Data;
using System.Reflection;
using ZenviNia.Structure.Elements;

using System.IO;
using ZenviNia.Structure.SpaceGass;

using ZenviNia.Structure.SpaceGass.Library;
using static ZenviNia.Structure.Props.StructPropSec;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component that turns a name, a starting ID and a list of section properties into
    /// one SpaceGass section filter, kept registered until ClearData releases it.
    /// </summary>
    public class drariVoCreateFilterSection : valroLixCompStructureElement
    {
        public drariVoCreateFilterSection(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription)
        { }
        /// <summary>
        /// Grasshopper creates components through this parameterless constructor; the visible name
        /// carries the shared valroLix.mPref prefix.
        /// </summary>
        public drariVoCreateFilterSection() : base(valroLix.mPref + "CreateSectionFilter", "ggFilter", "Create Filter by Sections, request other filters if needed") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Filter", "F", "Filter", GH_ParamAccess.list); }

        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default of 1 means an unconnected ID input still passes the GetData(0) check in
            // SolveInstance.
            pManager.AddIntegerParameter("ID", "I", "Filter lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Sections", "S", "Sections to define filter", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Exlusion", "E", "Exclusion filter if true, Inclusion if false", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// A filter is produced only when a non-empty name, an ID and the section list are all read
        /// successfully; any failed read leaves the output unset and adds no runtime message.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            int index = 0;
            if (DA.GetData(1, ref name) && !string.IsNullOrEmpty(name))
            {
                if (DA.GetData(0, ref index))
                {
                    List<GH_StructPropSec> props = new List<GH_StructPropSec>();
                    if (DA.GetDataList(2, props))
                    {
                        bool exclusion = false;
                        // The result of this read is ignored, so an unconnected input leaves
                        // exclusion at false and an inclusion filter is built.
                        DA.GetData(3, ref exclusion);
                        // Section IDs are sorted ascending before joining, so sections with IDs 7,
                        // 2 and 5 give the text "2,5,7" whatever the input order; no Distinct is
                        // applied, so repeated sections repeat their ID.
                        ZenviNia.Structure.SpaceGass.SGFilter f = valroLixUtil.allocateFilter(index, name, string.Join(",", props.Select(x => x.Value.ID).OrderBy(x => x)), exclusion, ZenviNia.Structure.SpaceGass.SGSubFilter.FilterType.Section);
                        // Recording the ID is what lets ClearData release this filter later;
                        // without it the allocation would never be handed back by this component.
                        mExistData.Add(f.ID);
                        DA.SetData(0, new GH_SGFilter(f));
                    }
                }
            }
        }
        /// <summary>
        /// Releases every recorded filter in the order it was added, then empties the list so a
        /// later clear cannot release the same IDs twice, and only then clears the base data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFilter(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing to the base serialization; no state of this component beyond the base is
        /// written.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Grasshopper matches saved components by this GUID, so changing it breaks definitions
        /// that already contain the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("a23169e5-0991-4342-aad2-0b794b5c6dc8"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mCreateList; } }
    }


    /// <summary>
    /// Same flow as the section filter component, but built from beams, with the ID text produced
    /// by SGSubFilter.retractList instead of a sorted comma join.
    /// </summary>
    public class drariVoCreateFilterMember : valroLixCompStructureElement
    {
        public drariVoCreateFilterMember(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription)
        { }
        public drariVoCreateFilterMember() : base(valroLix.mPref + "CreateMemberFilter", "ggFilter", "Create Filter by Members, request other filters if needed") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Filter", "F", "Filter", GH_ParamAccess.list); }

        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "Filter lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Members", "M", "Members to define filter", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Exlusion", "E", "Exclusion filter if true, Inclusion if false", GH_ParamAccess.item, false);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            int index = 0;
            // Name is read first and must be non-empty before the ID and members are looked at.
            if (DA.GetData(1, ref name) && !string.IsNullOrEmpty(name))
            {
                if (DA.GetData(0, ref index))
                {
                    List<GH_Beam> members = new List<GH_Beam>();
                    if (DA.GetDataList(2, members))
                    {
                        bool exclusion = false;
                        DA.GetData(3, ref exclusion);
                        // Member IDs are handed to retractList in input order, unsorted, and its
                        // string goes unchanged to allocateFilter with the MEMBER filter type.
                        string ids = ZenviNia.Structure.SpaceGass.SGSubFilter.retractList(members.Select(x => x.Value.ID).ToList());
                        ZenviNia.Structure.SpaceGass.SGFilter f = valroLixUtil.allocateFilter(index, name, ids, exclusion, ZenviNia.Structure.SpaceGass.SGSubFilter.FilterType.MEMBER);
                        mExistData.Add(f.ID);
                        DA.SetData(0, new GH_SGFilter(f));
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the section filter cleanup: each recorded filter ID is released once and the
        /// list is emptied before base.ClearData runs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFilter(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Must differ from the section filter GUID, since Grasshopper tells components apart by
        /// it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("6ceac214-698a-4c5d-894d-8a45edc119a8"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mCreateList; } }
    }

    #region Properties

    /// <summary>
    /// Packs four scale factors, for area, torsion and the two inertias, into a Section_Analysis
    /// value; it allocates nothing through valroLixUtil, so it has no ClearData release.
    /// </summary>
    public class drariVoPropSecMod : valroLixCompStructureAttributes
    {
        /// <summary>
        /// mType is static and initialised before any instance exists, so the component name ends
        /// in "BeamPropModifier".
        /// </summary>
        public drariVoPropSecMod() : base(valroLix.mPref + mType + "PropModifier", "ggSPM", mType + " Section property modifier factor") { }
        internal static string mType = "Beam";

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each factor defaults to 1, so an unconnected input leaves that property unscaled.
            pManager.AddNumberParameter("Area Mod Factor", "A", "Area modify factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Torsional Mod Factor", "J", "Torsional Modify factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Iy Inertia Mod Factor", "Iy", "Iy Inertia modify factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Iz Inertia Mod Factor", "Iz", "Iz Inertia modify factor", GH_ParamAccess.item, 1);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Prop Sect Modify", "M", "Property Section Modifier", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals repeat the registered defaults, so a failed GetData also leaves the
            // factor at 1.
            double a = 1, j = 1, iy = 1, iz = 1;
            DA.GetData(0, ref a);
            DA.GetData(1, ref j);
            DA.GetData(2, ref iy);
            DA.GetData(3, ref iz);

            // Argument order is area, torsion, Iy, Iz, matching input indices 0 to 3.
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis m = new ZenviNia.Structure.Props.StructPropSec.Section_Analysis(a, j, iy, iz);
            DA.SetData(0, new GH_PropSecMod(m));
        }

        public override Guid ComponentGuid { get { return new Guid("{42E49268-4944-4FA9-94C4-F38B3BB276B0}"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    /// <summary>
    /// Builds a section property from explicitly given area, inertia, torsion and shear values. It
    /// scales them for the chosen length unit and allocates the result through valroLixUtil so
    /// ClearData can release it later.
    /// </summary>
    public class drariVoCreateExplicitSectionProperty : valroLixCompStructureAttributes
    {
        public drariVoCreateExplicitSectionProperty() : base(valroLix.mPref + "CreateSectionPropExplicit", "ggESP", "Create explicit section property") { }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Sect Prop", "P", "Section Property", GH_ParamAccess.item); }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// Releases section properties rather than filters; only IDs recorded after a non-null
        /// allocateSection result are present.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Section property material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Area", "A", "Area of Section", GH_ParamAccess.item);
            pManager.AddNumberParameter("Iy", "Iy", "Y Principle moment of Inertia", GH_ParamAccess.item);
            pManager.AddNumberParameter("Iz", "Iz", "Z Principle moment of Inertia", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ix", "Ix", "Section torsion constant", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ay", "Ay", "Y shear area", GH_ParamAccess.item);
            pManager.AddNumberParameter("Az", "Az", "Z shear area", GH_ParamAccess.item);
            pManager.AddGenericParameter("Sect Prop Params", "PP", "Section Property Parameters", GH_ParamAccess.item);
            // The enum names feed both the description text and the integer parameter's value
            // list, so the integer input holds the enum's underlying value.
            string[] names = Enum.GetNames(typeof(Units.Length));
            Units.Length def = Units.Length.Metres;
            // The active Rhino document is read when inputs are registered, so the default unit
            // follows its model units at creation time: Feet for feet or inch models, Metres for
            // any other.
            UnitSystem rhinoUnits = RhinoDoc.ActiveDoc.ModelUnitSystem;
            if (rhinoUnits == UnitSystem.Feet || rhinoUnits == UnitSystem.Inches)
                def = Units.Length.Feet;
            pManager.AddIntegerParameter("Units", "U", "Base Units " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)def);
            // Index 9 is the Units input just added, after the nine inputs at 0 to 8.
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            // Only the parameters input is optional; the numeric inputs have no registered
            // defaults.
            pManager[8].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Default parameters, used as they are when input 8 supplies nothing.
            Parameters sectPropParams = new Parameters();
            GH_StructPropSecParams ghParam = new GH_StructPropSecParams(sectPropParams);
            string name = "";
            // Each GetData result is ignored, so a missing numeric input stays 0.
            double a = 0, izz = 0, iyy = 0, it = 0, asp = 0, asz = 0;
            DA.GetData(2, ref a);
            DA.GetData(3, ref izz);
            DA.GetData(4, ref iyy);
            DA.GetData(5, ref it);
            DA.GetData(6, ref asp);
            DA.GetData(7, ref asz);
            int ndx = 0;
            DA.GetData(9, ref ndx);
            Units.Length unit = Units.Length.Metres;
            // The integer from input 9 selects the unit by its enum value.
            try { unit = (Units.Length)ndx; }
            catch (Exception) { }
            // fact is the reciprocal of the unit factor, area its square and area2 its fourth
            // power; if getLengthUnitFactor returned 0.5, fact is 2, area 4 and area2 16, so an
            // entered area of 3 becomes 12 and an inertia of 3 becomes 48.
            double fact = 1 / Units.getLengthUnitFactor(unit);
            double area = fact * fact, area2 = area * area;
            // A, Asy and Asz scale by the square of fact, while Izz, Iyy and It scale by its
            // fourth power, matching length squared and length to the fourth.
            StructBaseProperties props = new StructBaseProperties() { A = a * area, Izz = izz * area2, Iyy = iyy * area2, It = it * area2, Asy = asp * area, Asz = asz * area };
            props.mIsExplicit = true;
            // ghParam starts out wrapping the default parameters; sectPropParams is replaced only
            // when input 8 delivers a value.
            if (DA.GetData(8, ref ghParam))
                sectPropParams = ghParam.Value;
            DA.GetData(0, ref name);
            Grasshopper.Kernel.Types.IGH_Goo material = null;
            GH_StructMaterial ghMat = null;
            ZenviNia.Structure.StructMaterial mat;
            // Material arrives as generic goo and must cast to GH_StructMaterial; a wrong type
            // raises an error, while no material at all adds a warning, and neither case sets an
            // output.
            if (DA.GetData(1, ref material))
            {
                ghMat = material as GH_StructMaterial;
                if (ghMat != null)
                {
                    mat = ghMat.Value;
                    // When allocateSection returns null, nothing is output or recorded and no
                    // message is added.
                    StructPropSec s = valroLixUtil.allocateSection(props, name, mat, sectPropParams);
                    if(s!= null)
                    {
                        // Marks the allocated section as explicit through both its Def text and
                        // its flag, on top of the flag already set on props.
                        s.Def = "EXP";
                        s.mIsExplicit = true;
                        GH_StructPropSec ghSect = new GH_StructPropSec(s);
                        mExistData.Add(s.ID);
                        DA.SetData(0, ghSect);
                    }
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input Valid Material");
        }
        public override Guid ComponentGuid { get { return new Guid("{56C305E0-15D6-41C6-89EA-FBEB6CFF4CE7}"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    #endregion

    #region SectionLib
    /// <summary>
    /// Looks up one standard profile by library, optional group and name in a SpaceGass section
    /// library. The library file is read from an installed SpaceGass folder or, if none has it,
    /// from a resource embedded in the library assembly.
    /// </summary>
    public class drariVoSectionProfileStd : valroLixCompStructureAttributes
    {
        public drariVoSectionProfileStd() : base(valroLix.mPref + "ProfileStd", "ggSGP", "Retrieve standard section profile from SpaceGass section library by Library, group and name") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Library", "L", "Library to be searched", GH_ParamAccess.item);
            pManager.AddTextParameter("Group", "G", "Group to be searched", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of the section", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Profile", "P", "Standard Space Gass Section Profile", GH_ParamAccess.item); }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string library = "";
            string groupname = "";
            string name = "";
            // Starts as an empty instance so later code still has a SectionLibrary when no file is
            // found and deserialization is skipped.
            ZenviNia.Structure.SpaceGass.Library.SectionLibrary sectLib = new ZenviNia.Structure.SpaceGass.Library.SectionLibrary();

            String sectLibPath = "";

            if (DA.GetData(0, ref library))
            {
                // The library input is inserted into the file name, so a library "X" is searched
                // as LIBRARY_SECTION_X.sls.
                String filename = String.Format("LIBRARY_SECTION_{0}.sls", library);
                List<String> folders = new List<String>();
                // Subfolders of Program Files come before those of Program Files (x86), each group
                // sorted by path in descending string order; a missing root folder adds nothing.
                folders.AddRange((Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) is var pf && Directory.Exists(pf) ? Directory.GetDirectories(pf) : new String[0]).OrderByDescending(x => x));
                folders.AddRange((Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) is var pf86 && Directory.Exists(pf86) ? Directory.GetDirectories(pf86) : new String[0]).OrderByDescending(x => x));
                // Only folders whose path contains "SPACE GASS", matched case-sensitively, are
                // tried, and the first that holds Standard Libraries plus the file name wins, so
                // within each root the folder name sorting last as text is preferred.
                foreach (String folder in folders.Where(x => x.Contains("SPACE GASS")).ToList())
                {
                    String path = Path.Combine(folder, "Standard Libraries", filename);
                    if (File.Exists(path))
                    {
                        sectLibPath = path;
                        break;
                    }
                }

                // The serializer is only used when some library text was found.
                ZenviNia.Structure.SpaceGass.Library.Serializer serial = new ZenviNia.Structure.SpaceGass.Library.Serializer();
                string libstring = string.Empty;
                if (!String.IsNullOrEmpty(sectLibPath))
                    libstring = File.ReadAllText(sectLibPath);
                else
                {
                    // The fallback compares resource names case-insensitively by their ending; the
                    // loop does not stop at a match, so when several resources end with the file
                    // name the last one listed is read.
                    Assembly _assembly = typeof(ZenviNia.Structure.SpaceGass.SGSect).Assembly;
                    string searchfile = filename.ToLower();
                    foreach (String n in _assembly.GetManifestResourceNames())
                    {
                        if (n.ToLower().EndsWith(searchfile))
                            libstring = new StreamReader(_assembly.GetManifestResourceStream(n)).ReadToEnd();
                    }
                }
                // With neither source found, an error is added and sectLib stays the empty
                // instance, yet the name lookup below still runs.
                if (!string.IsNullOrEmpty(libstring))
                    sectLib = serial.Deserialize<ZenviNia.Structure.SpaceGass.Library.SectionLibrary>(libstring);
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Cannot find Section Library, please check string input");

                // Group is optional; when it is absent or empty, every group is searched.
                DA.GetData(1, ref groupname);

                if (DA.GetData(2, ref name))
                {
                    ZenviNia.Structure.SpaceGass.Library.Section section = new ZenviNia.Structure.SpaceGass.Library.Section();
                    List<ZenviNia.Structure.SpaceGass.Library.Section> sections = new List<ZenviNia.Structure.SpaceGass.Library.Section>();
                    List<ZenviNia.Structure.SpaceGass.Library.Group> groups = sectLib.Groups;



                    if (!String.IsNullOrEmpty(groupname))
                    {
                        // Group and section names are compared with ==, so matching is exact and
                        // case-sensitive, and the first group with that name is used.
                        Group group = groups.Select(x => x).Where(x => x.Name == groupname).FirstOrDefault();
                        // If no group matches, section keeps the default-constructed Section
                        // created above, and that object is tagged and output.
                        if (group != null)
                        {
                            section = group.Sections.Select(x => x).Where(x => x.Name == name).FirstOrDefault();
                            if (section == null)
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Cannot find Name provided within group provided, please check string input");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Cannot find group provided, please check string input");
                    }
                    else
                    {
                        // Flattens every group's sections in group order, so when a name occurs in
                        // several groups the section from the earliest group is returned.
                        for (int s = 0; s < groups.Count; s++)
                        {
                            for (int i = 0; i < groups[s].Sections.Count; i++)
                                sections.Add(groups[s].Sections[i]);
                        }
                        section = sections.Select(x => x).Where(x => x.Name == name).FirstOrDefault();
                        if (section == null)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Cannot find Name within Section Library");
                    }

                    // Stamps the user's library text onto the found section, so the output records
                    // which library it came from.
                    if (section != null)
                        section.Library = library;

                    // Output is set whenever a name is given, even when the lookup found nothing,
                    // in which case the wrapper holds null.
                    GH_SGStandardProfile sectProf = new GH_SGStandardProfile(section);

                    DA.SetData(0, sectProf);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{E01D4691-C8BC-42CA-B144-C7A1743195AD}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    #endregion

    #region Filter
    /// <summary>
    /// Converts lines of a SpaceGass filter file into struct lists. Each imported filter expands
    /// through allocateLists into lists whose IDs are recorded for release in ClearData.
    /// </summary>
    public class drariVoImportFilterSS_OBSOLETE : valroLixCompProject
    {
        public drariVoImportFilterSS_OBSOLETE() : base(valroLix.mPref + "ImportFilter", "ggIF", "Import a SpaceGass Filter File which will be applied to the existing model database. This can be useful to extract results from existing models with SpaceGass Filters Defined") { }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while documents that already use it
        /// still load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddTextParameter("Data Lines", "N", "Name", GH_ParamAccess.list); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Struct Lists", "L", "Imported SpaceGass Filters to seperate the model database into to Struct Lists in Grasshopper. List are seperated into Nodes, Elems and Plates.", GH_ParamAccess.list); }

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseList(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<String> data = new List<string>();
            if (DA.GetDataList(0, data))
            {
                // All data lines are passed together as one array, so any parsing across lines
                // happens inside ImportFilters.
                List<ZenviNia.Structure.SpaceGass.SGFilter> filters = ZenviNia.Structure.SpaceGass.SGFilter.ImportFilters(data.ToArray());
                List<StructList> outLists = new List<StructList>();
                // Lists are appended filter by filter, so output order follows the order of
                // filters in the imported text.
                foreach (ZenviNia.Structure.SpaceGass.SGFilter filter in filters)
                    outLists.AddRange(valroLixUtil.allocateLists(filter));
                // Every list ID is recorded before output, so ClearData releases each one once.
                mExistData.AddRange(outLists.Select(x => x.ID));
                List<GH_List> outLists2 = new List<GH_List>(outLists.ConvertAll(x => new GH_List(x)));
                DA.SetDataList(0, outLists2);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{9B004E34-65C5-4B95-9FE4-FC31A7736206}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.ListCreate; } }
    }
    #endregion

}
