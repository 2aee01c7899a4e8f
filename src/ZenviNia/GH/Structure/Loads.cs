/*
 * Grasshopper components that turn a load case plus a node, element or list of them into
 * structural load objects: node displacements, thermal loads, uniform loads along curve elements
 * and curve prestress. Each SolveInstance reads its inputs by index and stops without output or
 * message if a required one is missing. It converts magnitudes to model units and branches on
 * whether input 1 is a GH_List holding a StructList or a single object, then calls the matching
 * valroLixUtil.allocate function. Every created load's ID goes into the inherited mExistData list.
 * ClearData passes those IDs to valroLixUtil.clearLoads before emptying the list, so loads from a
 * previous solve are released before new ones are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino;
using ZenviNia.Utilities;
using StructLists = ZenviNia.Structure.StructLists;
using StructLoads = ZenviNia.Structure.StructLoads;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds displacement loads for one node or for a list of nodes; D gives direction and
    /// magnitude of translation and R gives rotations, which default to zero.
    /// </summary>
    public class ggLoadNodeDisp : valroLixComp
    {
        public ggLoadNodeDisp()
            : base(valroLix.mPref + "NodeDisplacmentLoad", "ggNDL", "Create Node Displacement Load, use settlement if node has restraint in applied direction", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// SolveInstance reads these inputs by position, so the order here (C=0, N=1, D=2, R=3)
        /// must stay in step with the GetData indices there.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node or List of Nodes", "N", "Node or List of Nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Vector representing Displacement Direction and Magnitude", "D", "Vector Displacement Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Vector representing Rotation Magnitudes", "R", "Vector representing rotation Magnitudes", GH_ParamAccess.item, new Rhino.Geometry.Vector3d(0,0,0));
            // Index 3 is R; being optional with a zero vector default lets a pure translation be
            // entered without wiring a rotation.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Displacement Loads", "D", "Node Displacement Loads", GH_ParamAccess.list);
        }
        /// <summary>
        /// The nested ifs require C, N and D in turn; if any of them is missing the method returns
        /// with no output and no runtime message, and only an unrecognised N reports an error.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_List Obj=null;
            IGH_Goo gooObj = null;
            GH_LoadCase gooLC = null;
            if(DA.GetData(0, ref gooLC))
            {
                if (DA.GetData(1, ref gooObj))
                {
                    // gRot starts as a zero vector so that, if GetData(3) reads nothing, the
                    // rotation passed on is still (0,0,0).
                    GH_Vector gDisp = null,gRot=new GH_Vector(new Vector3d(0,0,0));
                    if (DA.GetData(2, ref gDisp))
                    {
                        DA.GetData(3, ref gRot);
                        // Only the translation is multiplied by GGRhino.mScaleFromCAD; rotations
                        // pass through unscaled. With a scale s, D=(0,0,-10) becomes (0,0,-10s)
                        // while R=(0.1,0,0) stays (0.1,0,0).
                        Vector3d disp = GGRhino.GGRhino.mScaleFromCAD * gDisp.Value, rot = gRot.Value;
                        // The list branch passes Obj.Value through an "as" cast, so a list whose
                        // value is not a StructList reaches allocateLoadNodeDisplacement as null.
                        if (gooObj is GH_List)
                        {
                            Obj = gooObj as GH_List;
                            List<StructLoads.StructLoad> loads = valroLixUtil.allocateLoadNodeDisplacement(Obj.Value as StructLists.StructList, gooLC.Value, disp, rot);
                            int nc = loads.Count;
                            List<GH_StructLoad> tmp = new List<GH_StructLoad>(nc);
                            for (int i = 0; i < nc; i++)
                            {
                                // Each ID is recorded so that ClearData can hand it to clearLoads
                                // when the component next recomputes or is cleared.
                                mExistData.Add(loads[i].ID);
                                tmp.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, tmp);
                        }
                        else if (gooObj is GH_Node)
                        {
                            GH_Node gnd = gooObj as GH_Node;
                            // A single node is passed as IStructNode; this overload also returns a
                            // list, so output is a list for both branches.
                            List<StructLoads.StructLoad> loads = valroLixUtil.allocateLoadNodeDisplacement(gnd.Value as IStructNode, gooLC.Value, disp, rot);
                            int nc = loads.Count;
                            List<GH_StructLoad> tmp = new List<GH_StructLoad>(nc);
                            for (int i = 0; i < nc; i++)
                            {
                                mExistData.Add(loads[i].ID);
                                tmp.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, tmp);
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a node or list of nodes");
                    }
                }
            }
        }
        /// <summary>
        /// The stored IDs are released through clearLoads before the list is emptied; emptying
        /// first would leave clearLoads nothing to release. base.ClearData runs last so the
        /// component's own output is reset after the loads are gone.
        /// </summary>
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper matches saved components to their classes by this GUID, so changing it stops
        /// existing definitions from finding this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{d655acb4-cc47-4c9b-9c61-034c5cdb5c54}"); } }
    }
    /// <summary>
    /// Builds thermal loads for plates and members from a temperature change T and optional
    /// gradients Y and Z, all in degrees C.
    /// </summary>
    public class ggLoadThermal : valroLixComp
    {
        public ggLoadThermal()
            : base(valroLix.mPref + "LoadTherm", "ggLT", "Create Thermal Load for Plates/Members", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Plates/Members", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Change in Temp", "T", "Change in Temperature Degrees C", GH_ParamAccess.item);
            // Y and Z carry a default of 0; SolveInstance also resets them to 0 if they cannot be
            // read.
            pManager.AddNumberParameter("Plate Gradiant Y", "Y", "Plate Gradiant Y Degrees C", GH_ParamAccess.item,0);
            pManager.AddNumberParameter("Plate Gradiant Z", "Z", "Plate Gradiant Z Degrees C", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Thermal Loads", "L", "Thermal Loads", GH_ParamAccess.list);
        }
        /// <summary>
        /// C, E and T are required in that order; missing any of them ends the solve silently. The
        /// list branch is tried first, then a single beam, then a single finite element, and each
        /// successful branch returns at once.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gooObj = null;
            GH_LoadCase gooLC = null;
            if (DA.GetData(0, ref gooLC))
            {
                if (DA.GetData(1, ref gooObj))
                {
                    double dT = 0, dTy = 0, dTz = 0;
                    if (DA.GetData(2, ref dT))
                    {
                        // GetData leaves the variable unchanged when it fails, and these resets
                        // make the 0 fallback explicit for each gradient.
                        if (!DA.GetData(3, ref dTy))
                            dTy = 0;
                        if (!DA.GetData(4, ref dTz))
                            dTz = 0;
                        // A GH_List whose value is not a StructList skips the list branch and
                        // falls through to the single-element checks below.
                        GH_List gList = gooObj as GH_List;
                        if (gList != null)
                        {
                            ZenviNia.Structure.StructLists.StructList list = gList.Value as ZenviNia.Structure.StructLists.StructList;
                            if (list != null && list!=null)
                            {
                                // Only lists of Element or Member type are accepted; any other
                                // list type stops here with an error and no output.
                                if (list.Type != StructLists.StructListType.Element && list.Type!= StructLists.StructListType.Member)
                                {
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E List must be of type Plate/Member or List of Plates/Members");
                                    return;
                                }
                                // dT, dTy and dTz are passed in that order; ggLoadThermal_OBSOLETE
                                // relies on the same argument order.
                                List<StructLoads.StructLoad> loads = valroLixUtil.allocateLoadThermal(list, gooLC.Value,
                                    dT,dTy,dTz);
                                List<GH_StructLoad> tmp = new List<GH_StructLoad>(loads.Count);
                                for (int i = 0; i < loads.Count; i++)
                                {
                                    mExistData.Add(loads[i].ID);
                                    tmp.Add(new GH_StructLoad(loads[i] ));
                                }
                                DA.SetDataList(0, tmp);
                                return;
                            }
                        }
                        // The if/else-if means an invalid GH_Beam is not tried as a finite
                        // element; it drops to the error message at the end.
                        if (gooObj is GH_Beam)
                        {
                            GH_Beam gBeam = gooObj as GH_Beam;
                            if (gBeam != null && gBeam.IsValid)
                            {
                                // A single element yields one load, set through SetData on the
                                // list output so downstream components still receive a one-item
                                // list.
                                StructLoads.StructLoad load = valroLixUtil.allocateLoadThermal(gBeam.Value, gooLC.Value,
                                    dT, dTy, dTz);
                                GH_StructLoad tmp = new GH_StructLoad(load );
                                mExistData.Add(load.ID);
                                DA.SetData(0, tmp);
                                return;
                            }
                        }
                        else if (gooObj is GH_FiniteElem)
                        {
                            GH_FiniteElem gFE = gooObj as GH_FiniteElem;
                            if (gFE != null && gFE.IsValid)
                            {
                                StructLoads.StructLoad load = valroLixUtil.allocateLoadThermal(gFE.Value, gooLC.Value,
                                    dT, dTy, dTz);
                                GH_StructLoad tmp = new GH_StructLoad(load );
                                mExistData.Add(load.ID);
                                DA.SetData(0, tmp);
                                return;
                            }
                        }
                        // Reached only when no branch returned: the input is neither an accepted
                        // list nor a valid beam or finite element.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E must be of type Plate/Member or List of Plates/Members");
                    }
                }
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("c89e2981-1429-4a7c-a417-6fdf6f1b2e17"); }
        }
        /// <summary>
        /// The icon is shared by all four load components in this namespace.
        /// </summary>
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData()
        {
            // Same release order as in ggLoadNodeDisp: clearLoads on the recorded IDs, then empty
            // the list, then base.ClearData.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Hidden from the component panel but still registered under its own GUID, so definitions that
    /// use it keep loading. It shares the nickname ggLT with ggLoadThermal and takes a single
    /// gradient G instead of separate Y and Z.
    /// </summary>
    public class ggLoadThermal_OBSOLETE : valroLixComp
    {
        public ggLoadThermal_OBSOLETE()
            : base(valroLix.mPref + "LoadThermal", "ggLT", "Create Thermal Load for Plates/Members", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Plates/Members", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Change in Temp", "T", "Change in Temperature Degrees C", GH_ParamAccess.item);
            pManager.AddNumberParameter("Plate Gradiant Z", "G", "Plate Gradiant Z Degrees C", GH_ParamAccess.item,0);
            // Index 3 is G; being optional with a default of 0 lets a uniform temperature change
            // be entered alone.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Thermal Loads", "L", "Thermal Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gooObj = null;
            GH_LoadCase gooLC = null;
            if (DA.GetData(0, ref gooLC))
            {
                if (DA.GetData(1, ref gooObj))
                {
                    // gdTz receives input 2 (T, the temperature change) and gT receives input 3
                    // (G); gT starts at 0 so an unread G leaves the gradient at zero.
                    GH_Number gdTz = null, gT = new GH_Number(0);
                    if (DA.GetData(2, ref gdTz))
                    {
                        // The return value is ignored because gT already holds the zero fallback.
                        DA.GetData(3, ref gT);
                        GH_List gList = gooObj as GH_List;
                        if (gList != null)
                        {
                            ZenviNia.Structure.StructLists.StructList list = gList.Value as ZenviNia.Structure.StructLists.StructList;
                            if (list != null && list!=null)
                            {
                                if (list.Type != StructLists.StructListType.Element && list.Type!= StructLists.StructListType.Member)
                                {
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E List must be of type Plate/Member or List of Plates/Members");
                                    return;
                                }
                                // The arguments map T to the first thermal value, a fixed 0 to the
                                // Y gradient and G to the Z gradient, matching the dT, dTy, dTz
                                // order used by ggLoadThermal.
                                List<StructLoads.StructLoad> loads = valroLixUtil.allocateLoadThermal(list, gooLC.Value,
                                    gdTz.Value, 0, gT.Value);
                                List<GH_StructLoad> tmp = new List<GH_StructLoad>(loads.Count);
                                for (int i = 0; i < loads.Count; i++)
                                {
                                    mExistData.Add(loads[i].ID);
                                    tmp.Add(new GH_StructLoad(loads[i]));
                                }
                                DA.SetDataList(0, tmp);
                                return;
                            }
                        }
                        // Type dispatch is the same as in ggLoadThermal, including the
                        // fall-through to the error when a beam is invalid.
                        if (gooObj is GH_Beam)
                        {
                            GH_Beam gBeam = gooObj as GH_Beam;
                            if (gBeam != null && gBeam.IsValid)
                            {
                                StructLoads.StructLoad load = valroLixUtil.allocateLoadThermal(gBeam.Value, gooLC.Value,
                                    gdTz.Value, 0, gT.Value);
                                GH_StructLoad tmp = new GH_StructLoad(load );
                                mExistData.Add(load.ID);
                                DA.SetData(0, tmp);
                                return;
                            }
                        }
                        else if (gooObj is GH_FiniteElem)
                        {
                            GH_FiniteElem gFE = gooObj as GH_FiniteElem;
                            if (gFE != null && gFE.IsValid)
                            {
                                StructLoads.StructLoad load = valroLixUtil.allocateLoadThermal(gFE.Value, gooLC.Value,
                                    gdTz.Value, 0, gT.Value);
                                GH_StructLoad tmp = new GH_StructLoad(load );
                                mExistData.Add(load.ID);
                                DA.SetData(0, tmp);
                                return;
                            }
                        }
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E must be of type Plate/Member or List of Plates/Members");
                    }
                }
            }
        }
        public override void ClearData()
        {
            // Releases this component's previously created loads before its data is reset.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{C72C052B-770C-454f-8A38-D94D5DA73352}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Builds uniform distributed loads on curve elements from a force vector given per unit
    /// length, an axis reference, a sub-load number and a unit choice.
    /// </summary>
    public class ggLoadBeamUDL : valroLixComp
    {
        public ggLoadBeamUDL()
            : base(valroLix.mPref + "LoadCrvUDL", "ggCUDL", "Create Uniform Distributed Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary ; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // SubLoad defaults to 1 here, but SolveInstance starts subLoad at 0, so 0 is used only
            // if the input cannot be read at all.
            pManager.AddIntegerParameter("SubLoad", "S", "SubLoad", GH_ParamAccess.item, 1);
            // The axis parameter holds an integer and setIntParameterWithEnum attaches the
            // AxisReference enum names to it, so the user picks by name while SolveInstance reads
            // an int.
            ParamAxisReference paramA = new ParamAxisReference();
            paramA.SetPersistentData(new GH_AxisReference());
            string[] names=Enum.GetNames(typeof(ZenviNia.Structure.StructLoads.AxisReference));
            valroLixBasic.setIntParameterWithEnum(paramA, names);
            pManager.AddParameter(paramA, "Axis Reference", "A", "Axis Reference", GH_ParamAccess.item);
            pManager.AddVectorParameter("Force", "F", "Force", GH_ParamAccess.item);
            ParameterForcePerLength paramUnits = new ParameterForcePerLength();
            // The default unit is chosen once, when inputs are registered: lb_inch if the active
            // Rhino document is imperial, kN_m otherwise.
            paramUnits.SetPersistentData(isActiveRhinoImperial() ? (int)Units.ForcePerLength.lb_inch : (int)Units.ForcePerLength.kN_m);
            valroLixBasic.setIntParameterWithEnum(paramUnits, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(paramUnits, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Uniform Loads", "L", "Curve Element Uniform Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gooObj = null;
            GH_LoadCase gooLC = null;
            if (DA.GetData(0, ref gooLC))
            {
                if (DA.GetData(1, ref gooObj))
                {
                    // iAxis is reused later for the unit input, so it holds the axis index only
                    // until input 5 is read.
                    int subLoad = 0, iAxis = 0;
                    DA.GetData(2, ref subLoad);
                    // Axis falls back to local when input 3 cannot be read.
                    ZenviNia.Structure.StructLoads.AxisReference axis = ZenviNia.Structure.StructLoads.AxisReference.local;
                    if (DA.GetData(3, ref iAxis))
                    {
                        try { axis = (ZenviNia.Structure.StructLoads.AxisReference)iAxis; }
                        catch (System.Exception) { }
                    }
                    GH_Vector force = null;
                    DA.GetData(4, ref force);
                    // kN_m is the fallback only when input 5 cannot be read; otherwise the
                    // registered default or the user's choice applies.
                    Units.ForcePerLength units = Units.ForcePerLength.kN_m;
                    if (DA.GetData(5, ref iAxis))
                    {
                        try { units = (Units.ForcePerLength)iAxis; }
                        catch (System.Exception) { }
                    }
                    // N_m keeps a factor of 1; every other unit takes its factor from
                    // getForcePerLengthUnitFactor and multiplies each component. With a factor k,
                    // F=(0,0,-5) becomes (0,0,-5k).
                    double factor = 1;
                    if (units != Units.ForcePerLength.N_m)
                        factor = Units.getForcePerLengthUnitFactor(units);
                    Vector3d f = new Vector3d(factor*force.Value.X, factor*force.Value.Y, factor*force.Value.Z);
                    GH_List gList = gooObj as GH_List;
                    if (gList != null)
                    {
                        ZenviNia.Structure.StructLists.StructList list = gList.Value as ZenviNia.Structure.StructLists.StructList;
                        if (list != null)
                        {
                            // Only Element lists are accepted here; Member lists, which the
                            // thermal component allows, are rejected with an error.
                            if (list.Type != StructLists.StructListType.Element)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                return;
                            }
                            List<StructLoads.StructLoad> loads = valroLixUtil.allocateLoadBeamUDL(list, gooLC.Value,
                                        axis, subLoad, true, 0, 1, f, f);
                            List<GH_StructLoad> tmp = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {
                                mExistData.Add(loads[i].ID);
                                tmp.Add(new GH_StructLoad(loads[i] ));
                            }
                            DA.SetDataList(0, tmp);
                            return;
                        }
                    }
                    GH_Beam gBeam = gooObj as GH_Beam;
                    // Only a valid GH_Beam is accepted as a single input; a GH_FiniteElem goes to
                    // the error below.
                    if (gBeam != null && gBeam.IsValid)
                    {
                        StructLoads.StructLoad load = valroLixUtil.allocateLoadBeamUDL(gBeam.Value, gooLC.Value,
                                    axis, subLoad, true, 0, 1, f, f);
                        GH_StructLoad tmp = new GH_StructLoad(load );
                        mExistData.Add(load.ID);
                        DA.SetData(0, tmp);
                        return;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        public override void ClearData()
        {
            // Loads created by the previous solve are released through their IDs before the list
            // and base data are cleared.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{05949c8f-ee77-4981-a876-a147e46a0485}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Builds prestress loads on curve elements from one prestress force and a force unit.
    /// </summary>
    public class ggLoadBeamPrestress : valroLixComp
    {
        public ggLoadBeamPrestress()
            : base(valroLix.mPref + "LoadCrvPrestress", "ggCP", "Create Prestress Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Prestress Force", "P", "Prestress Force", GH_ParamAccess.item);
            ParameterForceUnit paramUnits = new ParameterForceUnit();
            // The unit input defaults to kN and carries the Force enum names so it can be chosen
            // by name.
            paramUnits.SetPersistentData(new GH_Integer((int)Units.Force.kN));
            valroLixBasic.setIntParameterWithEnum(paramUnits, Enum.GetNames(typeof(Units.Force)));
            pManager.AddParameter(paramUnits, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Prestress Loads", "L", "Curve Element Prestress Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gooObj = null;
            GH_LoadCase gooLC = null;
            if (DA.GetData(0, ref gooLC))
            {
                if (DA.GetData(1, ref gooObj))
                {
                    GH_Number gPrestress = null;
                    if (DA.GetData(2, ref gPrestress))
                    {
                        Units.Force units = Units.Force.kN;
                        int iAxis = 0;
                        // The factor stays 1 unless input 3 is read; when it is, any unit other
                        // than N divides by getForceUnitFactor, unlike the uniform load component,
                        // which multiplies. With a unit factor g, P=50 becomes 50/g.
                        double factor = 1;
                        if (DA.GetData(3, ref iAxis))
                        {
                            try { units = (Units.Force)iAxis; }
                            catch (System.Exception) { }
                            if (units != Units.Force.N)
                                factor = 1.0 / Units.getForceUnitFactor(units);
                        }
                        GH_List gList = gooObj as GH_List;
                        if (gList != null)
                        {
                            ZenviNia.Structure.StructLists.StructList list = gList.Value as ZenviNia.Structure.StructLists.StructList;
                            if (list != null)
                            {
                                if (list.Type != StructLists.StructListType.Element)
                                {
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                    return;
                                }
                                // The list overload returns StructLoadBeamPrestress objects
                                // wrapped as GH_StructPrestressLoad, while a single element below
                                // is wrapped as GH_StructLoad, so the output goo type depends on
                                // which input form was given.
                                List<StructLoads.StructLoadBeamPrestress> loads = valroLixUtil.allocateLoadBeamPrestress(list, gooLC.Value, factor * gPrestress.Value);
                                // IDs are recorded for ClearData before the output is set, as in
                                // the other components.
                                mExistData.AddRange(from x in loads select x.ID);
                                DA.SetDataList(0, loads.ConvertAll(x => new GH_StructPrestressLoad(x)));
                                return;
                            }
                        }
                        GH_Beam gBeam = gooObj as GH_Beam;
                        if (gBeam != null && gBeam.IsValid)
                        {
                            // A single valid beam gives one load, output through SetData on the
                            // list parameter.
                            StructLoads.StructLoad load = valroLixUtil.allocateLoadBeamPrestress(gBeam.Value, gooLC.Value, factor * gPrestress.Value);
                            GH_StructLoad tmp = new GH_StructLoad(load );
                            mExistData.Add(load.ID);
                            DA.SetData(0, tmp);
                            return;
                        }
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                    }
                }
            }
        }
        public override void ClearData()
        {
            // Releases the loads from the previous solve, empties the ID list and then resets the
            // base component data.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Saved definitions locate this component by this GUID.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{4e40d515-49f5-46b2-880e-8b69f3282667}"); } }
    }
}
