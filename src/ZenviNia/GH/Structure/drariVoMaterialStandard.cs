/*
 * Looks up a named material in a material library and outputs it as an elastic isotropic
 * structural material. SolveInstance builds a file name from the Library input and reads it from
 * the first matching installed program folder, or otherwise from a matching resource embedded in
 * the assembly. It deserializes that XML into a MaterialLibrary and searches it for the Name
 * input. The resulting material is registered through valroLixUtil.allocateMaterial, and the entry
 * kept in mExistData is released in ClearData before the next solve.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using ZenviNia.Structure;

using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.SpaceGass.Library;

using System.Reflection;

namespace ZenviNia.GH.Structure
{
    public class drariVoMaterialStandard : valroLixCompStructureAttributes
    {
        public drariVoMaterialStandard() : base(valroLix.mPref + "MaterialStd", "ggSGSM", "Retrieve standard material from SpaceGass material library by name. Note that this component will search your SPACEGASS directory for library files. The most recent installed version of SpaceGass folder will be used. If no folder is found on your PC an in-built library is used") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Library", "L", "Library to be searched (i.e. Aust, AustTimb, Imperial, India, Metric, TW_FRP, etc)", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of the Material as specified in the particular Library", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // Releases every material allocated by earlier solves, then empties the list so no
            // entry is released twice.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
	        // Replaced only when library XML is found and deserialized; otherwise this fresh
	        // instance is searched.
	        ZenviNia.Structure.SpaceGass.Library.MaterialLibrary library = new ZenviNia.Structure.SpaceGass.Library.MaterialLibrary();
	        string libraryname = "";
	        string name = "";
	        double elasticmodulus = 0, poisson = 0, density = 0, alpha = 0, fc = 0;
	        string filepath = "";
	        if (DA.GetData(0, ref libraryname))
	        {
		        // For example, a Library input of Aust gives LIBRARY_MATERIAL_Aust.slm.
		        string filename = string.Format("LIBRARY_MATERIAL_{0}.slm", libraryname);
		        // Try to find the material library of an installed SPACE GASS
		        foreach (var dir in (Environment.ExpandEnvironmentVariables("%PROGRAMFILES(x86)%") is var pf && System.IO.Directory.Exists(pf) ? System.IO.Directory.GetDirectories(pf) : new string[0]).Select(x => x).Where(x => x.Contains("SPACE GASS")))
		        {
			        var fp = System.IO.Path.Combine(dir, @"Standard Libraries", filename);
			        if (System.IO.File.Exists(fp))
			        {
				        filepath = fp;
				        break;
			        }
		        }
		        var serializer = new ZenviNia.Structure.SpaceGass.Library.Serializer();
		        string xml = string.Empty;
		        if (!string.IsNullOrEmpty(filepath))
			        xml = File.ReadAllText(filepath);
		        else
		        {
			        var assembly = typeof(ZenviNia.Structure.SpaceGass.Library.MaterialLibrary).Assembly;

			        // Resource names are compared in lower case and by suffix, so any namespace or
			        // folder prefix on the embedded name is ignored.
			        string resource = filename.ToLower();

			        var manifestResourceNames = assembly.GetManifestResourceNames();
			        foreach (var n in manifestResourceNames)
			        {
				        // The loop does not stop at a match, so if several resources end with this
				        // name, the last one read wins.
				        if (n.ToLower().EndsWith(resource))
				        {
					        StreamReader sreader = new System.IO.StreamReader(assembly.GetManifestResourceStream(n));
					        xml = sreader.ReadToEnd();
				        }
			        }
		        }
		        // When no text was found, an error is raised and library keeps the instance
		        // created at the start.
		        if (!string.IsNullOrEmpty(xml))
			        library = serializer.Deserialize<ZenviNia.Structure.SpaceGass.Library.MaterialLibrary>(xml);
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Cannot find material Library, please check string input");
		        
    		    if (DA.GetData(1, ref name))
    		    {
    			    // The comparison is exact and case-sensitive, and the first material with that
    			    // name is taken.
    			    Material mat = library.Materials.Select(x => x).Where(x => x.Name == name).FirstOrDefault();
    			    // If the name is not found, an error is raised, but a material is still
    			    // created below with every property left at 0.
    			    if (mat != null)
    			    {
		                elasticmodulus = mat.YoungsModulus;
		                poisson = mat.PoissonsRatio;
		                density = mat.MassDensity;
		                alpha = mat.ThermalCoefficient;
		                fc = mat.ConcreteStrength;
				    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Cannot find material Name in Library, please check string input");
			        // E and Fc are scaled by 10^6, so an E of 200000 becomes 2e11, while density
			        // is passed as read with no factor; this constructor also records the library
			        // name.
			        ZenviNia.Structure.StructMaterialElasticIso stdmat = new ZenviNia.Structure.StructMaterialElasticIso(0, name, libraryname,
					        elasticmodulus * Math.Pow(10, 6), poisson, density, alpha, fc * Math.Pow(10, 6));
				    // The entry is kept so that ClearData can release it, while the material goes
				    // to the output.
				    mExistData.Add(valroLixUtil.allocateMaterial(stdmat, false));
				    GH_StructMaterial mm = new GH_StructMaterial(stdmat);
				    DA.SetData(0, mm);
    		    }
	        }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override System.Guid ComponentGuid => new System.Guid("{D813F8AF-E97C-4DBB-8D3F-B5AED5997CAA}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
