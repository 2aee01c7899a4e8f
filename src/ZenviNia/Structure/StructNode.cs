/*
 * Models a structural analysis node: a position, optional restraint flags and support stiffness,
 * plus the connected lines and the member, element and load ids that refer to it. Nodes are built
 * by parsing comma-delimited records, by copying another node, or from a number and point, and
 * then adjusted by ApplyAttributes. They are written out as SPACE GASS text, as a point in the
 * Rhino document, or as an IFC structural point connection. RhinoPosition holds the model-frame
 * position, and its setter also moves the matching Rhino point object. Point reads and writes it
 * in CAD units through the GGRhino scale factors. ListDlg is a small combo-box form that puts the
 * chosen or typed text in nomList when OK is pressed.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.FileIO;
using ZenviNia.Structure.SpaceGass;
using Rhino;
using System.Linq;
using ZenviNia.GGRhino;
using ZenviNia.Ifc;
using Rhino.DocObjects;
using System.Windows.Forms;
using System.Drawing;


namespace ZenviNia.Structure
{
    /// <summary>
    /// Point object
    /// </summary>
    public class StructNode : StructMergeableGeometry, IStructNode
    {
        /// <summary>
        /// Filled from the string table by the static constructor at the end of the class.
        /// </summary>
        internal static string TypeLabel; internal static string LabelPrefix; internal static string LabelSuffix;
        internal StructNodeRestraint restraintValue;
        internal StructNodeSupport supportValue;

        /// <summary>
        /// ApplyAttributes overwrites SpringProperty only with a positive value but always
        /// overwrites ConstraintAxis.
        /// </summary>
        internal int SpringProperty, ConstraintAxis;
        internal int Sequence;

        /// <summary>
        /// AddToDocument sets this to true; no shown code sets it back.
        /// </summary>
        internal bool IsInDocument = false;
        internal static string DefaultLabel;
        protected Point3d position;
        /// <summary>
        /// Holds the connection from the last ToIfcPointConnection call.
        /// </summary>
        internal IfcStructuralPointConnection IfcConnection;
        /// <summary>
        /// Direction Code.
        /// </summary>
        public string DirectionCode { get => directionCode; set => directionCode = value; }
        /// <summary>
        /// Uses a model scale of 1, so coordinates are kept as written.
        /// </summary>
        internal static StructNode Parse(StructureAnalysisModel m, string strDef) { return Parse(m, strDef, 1); }
        internal static StructNode Parse(StructureAnalysisModel m, string strDef, double scaleModel)
        {
            // The Young's modulus scale passed on here is 1.
            List<string> Items = TextFields.commaDelimitedSplit(strDef);
            return ParseScaled(m, Items, scaleModel, 1);
        }
        internal static StructNode ParseDefault(StructureAnalysisModel m, List<string> Items) {  return ParseScaled(m, Items, 1,1);}
        internal static StructNode ParseScaled(StructureAnalysisModel m, List<string> Items, double scaleModel, double scaleYoungsModulus)
        {
            // The record must start with the node keyword from the string table, compared
            // case-insensitively; otherwise the result is null and nothing else is read.
            int nNum = Items.Count, offset = 0;
            if (offset >= nNum || string.Compare(Items[offset], StringTable.GetString(29031), true) != 0)
                return null;
            offset++;
            if (offset >= nNum)
                return null;
            // int.Parse throws on a tag that is not an integer, so a malformed record raises an
            // exception instead of returning null.
            int nTag = int.Parse(Items[offset++]);

            // Missing trailing coordinates stay 0, so a record with only a keyword, tag 5 and 2.5,
            // parsed with scaleModel 1000, gives node 5 at (2500, 0, 0).
            double x1 = 0, y1 = 0, z1 = 0;
            if (offset < nNum)
                x1 = scaleModel * double.Parse(Items[offset++], ggBasic.ni);
            if (offset < nNum)
                y1 = scaleModel * double.Parse(Items[offset++], ggBasic.ni);
            if (offset < nNum)
                z1 = scaleModel * double.Parse(Items[offset++], ggBasic.ni);

            // This constructor assigns RhinoPosition, which also searches the active document for
            // a point with this node's Guid.
            return new StructNode(nTag, new Point3d(x1, y1, z1));
        }

        /// <summary>
        /// Overrides ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the model-frame RhinoPosition, not the CAD-scaled Point.
            Point3d pt = RhinoPosition;
            return mID.ToString() + StringTable.GetString(29054) + string.Format(StringTable.GetString(29003), pt.X) + StringTable.GetString(29054) + string.Format(StringTable.GetString(29003), pt.Y) + StringTable.GetString(29054) + string.Format(StringTable.GetString(29003), pt.Z);
        }
        internal string FormatSpaceGass(SPACEGASSVersion version)
        {
            // Null restraint or support is replaced by a fresh instance so the tests below need no
            // null checks.
            StructNodeRestraint release = Restraint == null ? new StructNodeRestraint() : Restraint;
            StructNodeSupport support = Support == null ? new StructNodeSupport() : Support;
            double tol = 1e-6;
            // A node with no restraint flag and every stiffness exactly zero writes nothing;
            // callers get an empty string.
            if (release.X || release.Y || release.Z || release.XX || release.YY || release.ZZ || support.X != 0 || support.Y != 0 || support.Z != 0 || support.XX != 0 || support.YY != 0 || support.ZZ != 0)
            {
                string separator = StringTable.GetString(32420);
                string fixedCode = StringTable.GetString(32388), springCode = StringTable.GetString(32390), freeCode = StringTable.GetString(32440);
                // Each of the six directions, in the order X, Y, Z, XX, YY, ZZ, gets one code: a
                // restraint flag wins, then a stiffness above 1e-6 in magnitude gives the spring
                // code, otherwise the free code. For example, X restrained and Z stiffness 500
                // gives fixed, free, spring, free, free, free, followed by all six stiffness
                // values.
                string ans = mID.ToString() + separator + (release.X ? fixedCode : (Math.Abs(support.X) > tol) ? springCode : freeCode) + (release.Y ? fixedCode : (Math.Abs(support.Y) > tol) ? springCode : freeCode) + (release.Z ? fixedCode : (Math.Abs(support.Z) > tol) ? springCode : freeCode) +
                    (release.XX ? fixedCode : (Math.Abs(support.XX) > tol) ? springCode : freeCode) + (release.YY ? fixedCode : (Math.Abs(support.YY) > tol) ? springCode : freeCode) + (release.ZZ ? fixedCode : (Math.Abs(support.ZZ) > tol) ? springCode : freeCode) +
                    StringTable.GetString(32405) + support.X.ToString(ggBasic.niDOT) + separator + support.Y.ToString(ggBasic.niDOT) + separator + support.Z.ToString(ggBasic.niDOT) + separator + support.XX.ToString(ggBasic.niDOT) + separator + support.YY.ToString(ggBasic.niDOT) + separator + support.ZZ.ToString(ggBasic.niDOT);
                // The direction code field is appended only for the 2018 format and later.
                return version < SPACEGASSVersion._2018 ? ans : ans + separator + DirectionCode;
            }
            return string.Empty;
        }
        internal void SwapYAndZ()
        {
            // Maps (x, y, z) to (x, -z, y), so (1, 2, 3) becomes (1, -3, 2). Assigning through
            // RhinoPosition also moves the document point.
            Point3d pt = RhinoPosition;
            RhinoPosition = new Point3d(pt.X, -pt.Z, pt.Y);
            if(Restraint != null)
            {
                StructNodeRestraint r = Restraint;
            // Restraint flags carry no sign, so only the Y and Z pairs are swapped. Support
            // stiffness is swapped the same way below.
            Restraint = new StructNodeRestraint(r.X, r.Z, r.Y, r.XX, r.ZZ, r.YY);  
            }
            // Stiffness values are only swapped between Y and Z, with no sign change.
            if (Support != null)
            {
                StructNodeSupport s = Support;
                Support = new StructNodeSupport(s.X, s.Z, s.Y, s.XX, s.ZZ, s.YY);
            }
        }
        /// <summary>
        /// Returns the first connected line that also contains node l. HashSet order is not
        /// defined, so with several matches the one returned is arbitrary.
        /// </summary>
        internal StructLine FindLine(int l)
        {
            foreach (StructLine ml in lines)
                if (ml != null && ml.HasNode(l))
                    return ml;
            return null;
        }
        /// <summary>
        /// HashSet.Add returns false when the line is already connected.
        /// </summary>
        internal bool AddLine(StructLine l) { return lines.Add(l); }
        internal bool RemoveLine(StructLine l) { return lines.Remove(l); }
        /// <summary>
        /// String with direction code
        /// </summary>
        private string directionCode = StringTable.GetString(32687);
        /// <summary>
        /// Connecting Lines
        /// </summary>
        internal HashSet<StructLine> lines = new HashSet<StructLine>();
        /// <summary>
        /// AddMemberId and AddElementId keep these id lists free of duplicates.
        /// </summary>
        internal List<int> memberIds = new List<int>();
        internal List<int> elementIds = new List<int>();
        internal List<int> loadIds = new List<int>();

        /// <summary>
        /// Assigning Point converts the source's CAD-unit point back to model units.
        /// </summary>
        internal StructNode(IStructNode n) : base((IStructObj)n) { Point = n.Point; }
        /// <summary>
        /// CAD units are model units times mScaleToCAD; the setter multiplies by mScaleFromCAD to
        /// go back.
        /// </summary>
        public Point3d Point
        {
            get { return RhinoPosition * GGRhino.GGRhino.mScaleToCAD; }
            set { RhinoPosition = value * GGRhino.GGRhino.mScaleFromCAD; }
        }
        internal Point3d mPoint { get { return RhinoPosition; } }
        /// <summary>
        /// Every position change passes through this setter, including those made in constructors,
        /// SwapYAndZ and the Point setter.
        /// </summary>
        internal virtual Point3d RhinoPosition
        {
            get { return position; }
            set
            {
                position = value;
                // Reads RhinoDoc.ActiveDoc, so an active document is needed whenever the position
                // is set.
                RhinoObject ro = RhinoDoc.ActiveDoc.Objects.Find(Guid);
                if (ro is PointObject)
                {
                    // The document point is stored in the CAD frame, so it is brought back to the
                    // model frame, and the difference is scaled to CAD. For example, a document
                    // point at model (0, 0, 0), a new position (1, 0, 0) and a scale to CAD of
                    // 1000 give a translation of (1000, 0, 0). Passing true replaces the original
                    // object.
                    Point3d pt = ((PointObject)ro).PointGeometry.Location;
                    pt.Transform(GGRhino.GGRhino.mXformFromCAD);
                    Rhino.Geometry.Transform translation = Rhino.Geometry.Transform.Translation((RhinoPosition - pt) * GGRhino.GGRhino.mScaleToCAD);
                    RhinoDoc.ActiveDoc.Objects.Transform(Guid, translation, true);
                }
            }
        }
        public StructNodeRestraint Restraint { get { return restraintValue; } set { restraintValue = value; } }
        public StructNodeSupport Support { get { return supportValue; } set { supportValue = value; } }

        /// <summary>
        /// Position, restraint and support are copied; the connected lines and id lists start empty
        /// from the field initializers.
        /// </summary>
        internal StructNode(StructNode n) : base(n) { position = new Point3d(n.position.X, n.position.Y, n.position.Z); if (n.Restraint != null) Restraint = n.Restraint.Duplicate(); if (n.Support != null) Support = n.Support.Duplicate(); }
        /// <summary>
        /// Each constructor sets its own string-table entry as the direction code.
        /// </summary>
        public StructNode() : base() { directionCode = StringTable.GetString(20203); lines = new HashSet<StructLine>(); memberIds = new List<int>(); elementIds = new List<int>(); loadIds = new List<int>(); }
        internal StructNode(int number, Point3d insert) : base(number) { directionCode = StringTable.GetString(21497); lines = new HashSet<StructLine>(); memberIds = new List<int>(); elementIds = new List<int>(); loadIds = new List<int>(); RhinoPosition = new Point3d(insert.X, insert.Y, insert.Z); }
        internal StructNode(int number, string name, Point3d insert) : this(number, insert) { mName = name; }
        internal StructNode(int number) : this(number, new Point3d()) {}
        /// <summary>
        /// This constructor does not chain to base(number) and sets mID directly. Restraint and
        /// support are duplicated so the caller's objects are not shared with the node.
        /// </summary>
        internal StructNode(int number, Point3d pt, int axisDirection, StructNodeRestraint release, StructNodeSupport support)
        {
            directionCode = StringTable.GetString(21450); lines = new HashSet<StructLine>(); memberIds = new List<int>(); elementIds = new List<int>(); loadIds = new List<int>(); mID = number; RhinoPosition = pt;
            if (release != null) Restraint = release.Duplicate();
            if (support != null) Support = support.Duplicate(); 
            ConstraintAxis = axisDirection; 
        }

        /// <summary>
        /// Name, restraint, support and spring property change only when the attributes supply
        /// them, but colour and constraint axis are always overwritten. Two substrings in the name
        /// are replaced by a third before it is stored.
        /// </summary>
        internal void ApplyAttributes(StructNodeAttributes sna) {
        if (sna == null)
            return;
        if (!string.IsNullOrEmpty(sna.Name))
        {
            mName = sna.Name.Replace(StringTable.GetString(21467), StringTable.GetString(21464));
            mName = mName.Replace(StringTable.GetString(21470), StringTable.GetString(21464));
        }
        if (sna.Restraint != null)
            Restraint = sna.Restraint.Duplicate();
        if (sna.SpringProp > 0)
            SpringProperty = sna.SpringProp;
        if (sna.SupportStiffness != null)
            Support = sna.SupportStiffness.Duplicate();
        mObjectColour = sna.Color;
            ConstraintAxis = sna.ConstraintAxis; }
        /// <summary>
        /// Six restraint flags joined by a separator, or an empty string when there is no
        /// restraint.
        /// </summary>
        protected string restraintToString() { return Restraint != null ? (Restraint.X ? StringTable.GetString(20731) : StringTable.GetString(20721)) + StringTable.GetString(20672) + (Restraint.Y ? StringTable.GetString(20731) : StringTable.GetString(20721)) + StringTable.GetString(20672) + (Restraint.Z ? StringTable.GetString(20731) : StringTable.GetString(20721)) + StringTable.GetString(20672) + (Restraint.XX ? StringTable.GetString(20731) : StringTable.GetString(20721)) + StringTable.GetString(20672) + (Restraint.YY ? StringTable.GetString(20731) : StringTable.GetString(20721)) + StringTable.GetString(20672) + (Restraint.ZZ ? StringTable.GetString(20731) : StringTable.GetString(20721)) : ""; }
        /// <summary>
        /// Six stiffness values joined by a separator, or an empty string when there is no support.
        /// </summary>
        protected string supportToString() { return Support != null ? Support.X.ToString(ggBasic.ni) + StringTable.GetString(20519) + Support.Y.ToString(ggBasic.ni) + StringTable.GetString(20519) + Support.Z.ToString(ggBasic.ni) + StringTable.GetString(20519) + Support.XX.ToString(ggBasic.ni) + StringTable.GetString(20519) + Support.YY.ToString(ggBasic.ni) + StringTable.GetString(20519) + Support.ZZ.ToString(ggBasic.ni) : ""; }
 
        /// <summary>
        /// Falls back to the layer name, a string-table entry and the id when no name is set.
        /// </summary>
        public override string genName() { return string.IsNullOrEmpty(mName) ? StructureAnalysisModel.LayerName + StringTable.GetString(4586) + mID.ToString() : mName; }
        public override string genNamePref() { return StructureAnalysisModel.LayerName + StringTable.GetString(4595); }

        /// <summary>
        /// Any object already stored under this Guid is deleted first, so calling this again
        /// replaces the point instead of adding a second one. The new point gets a new Guid.
        /// </summary>
        internal virtual bool AddToDocument(RhinoDoc d)
        {
            RhinoObject ro = d.Objects.Find(Guid);
            if (ro != null)
                d.Objects.Delete(ro.Id, true);
            Point3d insert = this.RhinoPosition;
            insert.Transform(GGRhino.GGRhino.mXformToCAD);
            ObjectAttributes atts = d.CreateDefaultAttributes();
            atts.LayerIndex = StructureModel.LayerManager.nodeLayer.LayerIndex;
            // Uses an object colour only when one has been set; otherwise the layer colour
            // applies.
            if (mObjectColour != System.Drawing.Color.Empty) { atts.ColorSource = ObjectColorSource.ColorFromObject; atts.ObjectColor = mObjectColour; }
            TagAttributes(atts);
            atts.SetUserString(StructObj.ProductKey, StringTable.GetString(4549));
            this.Guid = d.Objects.AddPoint(insert, atts);
            IsInDocument = true;
            return true;
        }
        /// <summary>
        /// The node's id is released in the model's node collection before the base deletion; the
        /// overload below does the same.
        /// </summary>
        public override bool deleteObj(RhinoDoc doc, bool removeHigher)
        {
            StructureAnalysisModel m = ModelContext;
            if (m != null)
                ModelContext.Collections.Nodes.Release(mID, false);
            return base.deleteObj(doc, removeHigher);
        }
        public override bool deleteObj(RhinoDoc doc)
        {
            StructureAnalysisModel m = ModelContext;
            if (m != null)
                ModelContext.Collections.Nodes.Release(mID, false);
            return base.deleteObj(doc);
        }

        /// <summary>
        /// Builds one code per direction, in the order X, Y, Z, XX, YY, ZZ.
        /// </summary>
        string RestraintCode(StructNodeRestraint ar)
        {
            return (ar.X ? StringTable.GetString(4389) : StringTable.GetString(4386)) + (ar.Y ? StringTable.GetString(4389) : StringTable.GetString(4386)) + (ar.Z ? StringTable.GetString(4389) : StringTable.GetString(4386)) + (ar.XX ? StringTable.GetString(4389) : StringTable.GetString(4386)) + (ar.YY ? StringTable.GetString(4389) : StringTable.GetString(4386)) + (ar.ZZ ? StringTable.GetString(4389) : StringTable.GetString(4386));
        }

        /// <summary>
        /// Checks only the translational flags, so a node with only rotational restraints counts as
        /// unrestrained.
        /// </summary>
        internal bool IsRestrained() { return Restraint != null && (Restraint.X || Restraint.Y || Restraint.Z); }

        /// <summary>
        /// Returns false and adds nothing when the id is already present.
        /// </summary>
        internal bool AddElementId(int csNum)
        {
            if (elementIds.Contains(csNum)) return false;
            elementIds.Add(csNum);
            return true;
        }
        internal bool RemoveElementId(int csNum) { return elementIds.Remove(csNum); }

        internal bool AddMemberId(int csNum)
        {
            if (memberIds.Contains(csNum)) return false;
            memberIds.Add(csNum);
            return true;
        }
        internal bool RemoveMemberId(int csNum) { return memberIds.Remove(csNum); }

        /// <summary>
        /// Restraint flags become boolean stiffness selects. Support stiffness above 1e-9 fills
        /// only the components still empty, so a restraint flag wins. For example, Z restrained
        /// with Z stiffness 500 and X stiffness 200 gives Z fixed and X 200. With neither restraint
        /// nor support, no condition is applied.
        /// </summary>
        internal IfcStructuralPointConnection ToIfcPointConnection(IfcStructuralAnalysisModel m, StructureAnalysisModel.ConvertToIfcOptions cto, List<int> lDp)
        {
            DatabaseIfc d = m.Database;
            IfcBoundaryNodeCondition bnc = null;
            if (Restraint != null)
            {
                if (this.Restraint.X || this.Restraint.Y || this.Restraint.Z || Restraint.XX || Restraint.YY || Restraint.ZZ)
                {
                    bnc = new IfcBoundaryNodeCondition(d) { Name = this.mName };
                    if (this.Restraint.X)
                        bnc.TranslationalStiffnessX = new IfcTranslationalStiffnessSelect(this.Restraint.X);
                    if (this.Restraint.Y)
                        bnc.TranslationalStiffnessY = new IfcTranslationalStiffnessSelect(this.Restraint.Y);
                    if (this.Restraint.Z)
                        bnc.TranslationalStiffnessZ = new IfcTranslationalStiffnessSelect(this.Restraint.Z);

                    if (Restraint.XX)
                        bnc.RotationalStiffnessX = new IfcRotationalStiffnessSelect(Restraint.XX);
                    if (Restraint.YY)
                        bnc.RotationalStiffnessY = new IfcRotationalStiffnessSelect(Restraint.YY);
                    if (Restraint.ZZ)
                        bnc.RotationalStiffnessZ = new IfcRotationalStiffnessSelect(Restraint.ZZ);
                }
            }
            if (this.Support != null)
            {
                // A condition created only because of support stiffness has no name.
                if (bnc == null)
                    bnc = new IfcBoundaryNodeCondition(d);
                if (Math.Abs(Support.X) > 1e-9 && bnc.mTranslationalStiffnessX == null)
                    bnc.TranslationalStiffnessX = new IfcTranslationalStiffnessSelect(new IfcLinearStiffnessMeasure(Support.X));
                if (Math.Abs(Support.Y) > 1e-9 && bnc.mTranslationalStiffnessY == null)
                    bnc.TranslationalStiffnessY = new IfcTranslationalStiffnessSelect(new IfcLinearStiffnessMeasure(Support.Y));
                if (Math.Abs(Support.Z) > 1e-9 && bnc.mTranslationalStiffnessZ == null)
                    bnc.TranslationalStiffnessZ = new IfcTranslationalStiffnessSelect(new IfcLinearStiffnessMeasure(Support.Z));

                if (Math.Abs(Support.XX) > 1e-9 && bnc.RotationalStiffnessX == null)
                    bnc.RotationalStiffnessX = new IfcRotationalStiffnessSelect(new IfcRotationalStiffnessMeasure(Support.XX));
                if (Math.Abs(Support.YY) > 1e-9 && bnc.RotationalStiffnessY == null)
                    bnc.RotationalStiffnessY = new IfcRotationalStiffnessSelect(new IfcRotationalStiffnessMeasure(Support.YY));
                if (Math.Abs(Support.ZZ) > 1e-9 && bnc.RotationalStiffnessZ == null)
                    bnc.RotationalStiffnessZ = new IfcRotationalStiffnessSelect(new IfcRotationalStiffnessMeasure(Support.ZZ));
            }
            // Same (x, y, z) to (x, -z, y) mapping as SwapYAndZ, applied to the exported copy
            // only.
            Point3d insert = RhinoPosition;
            if (cto.YAxisVertical)
                insert = new Point3d(insert.X, -insert.Z, insert.Y);
            // The IFC object reuses the node's Guid and name and takes the numeric id as its
            // description.
            IfcConnection = new IfcStructuralPointConnection(m, new IfcVertexPoint(d, insert, lDp), mID, lDp) { Guid = Guid, Name = mName, Description = mID.ToString(), AppliedCondition = bnc };
            return IfcConnection;
        }

        /// <summary>
        /// Looks up each stored member id in ModelContext, which is used without a null check, and
        /// returns the first member that also has node m.
        /// </summary>
        internal ZenviNia.Structure.SpaceGass.Member FindMember(int m)
        {
            foreach(int mem in memberIds)
            {
                ZenviNia.Structure.SpaceGass.Member mem2 = ModelContext.Collections.Members[mem];
                if (mem2 != null && mem2.HasNode(m))
                    return mem2;
            }
            return null;
        }
        static StructNode()
        {
            TypeLabel = StringTable.GetString(4450);
            LabelPrefix = StringTable.GetString(4464); LabelSuffix = StringTable.GetString(4434);
            DefaultLabel = StringTable.GetString(4434);
        }
    }
}

namespace ZenviNia.Structure
{
    /// <summary>
    /// Dialog for selecting from list
    /// </summary>
    public class ListDlg : Form
    {
        private System.ComponentModel.IContainer components;
        internal Button okButton;
        internal Button cancelButton;
        internal ComboBox listComboBox;
        /// <summary>
        /// Name of list that has been selected or letters input
        /// </summary>
        public string nomList;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listnames"></param>
        /// <param name="strOKButton"></param>
        /// <param name="strAbortButton"></param>
        /// <param name="title"></param>
        /// <param name="editable"></param>
        public ListDlg(string[] listnames, string strOKButton, string strAbortButton, string title, bool editable)
        {
            InitializeComponent();
            listComboBox.Items.AddRange(listnames);
            okButton.Text = strOKButton; cancelButton.Text = strAbortButton;
            this.Text = title;
            if (editable)
                listComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            else
            {
                listComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                if (listComboBox.Items.Count > 0)
                    listComboBox.SelectedIndex = 0;
            }
        }
        private void OnCancel(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Reads Text, so nomList gets either the typed text or the selected item.
        /// </summary>
        private void OnOK(object sender, System.EventArgs e)
        {
            nomList = listComboBox.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) components.Dispose(); base.Dispose(disposing); }

        /// <summary>
        /// The button and title texts set here are replaced by the constructor's arguments. The
        /// cancel button is also the form's CancelButton, so Esc closes the form with Cancel.
        /// </summary>
        private void InitializeComponent()
        {this.listComboBox = new ComboBox(); this.okButton = new Button(); this.cancelButton = new Button(); this.SuspendLayout();
            this.listComboBox.FormattingEnabled = true; this.listComboBox.Location = new System.Drawing.Point(22, 31); this.listComboBox.Name = StringTable.GetString(31987); this.listComboBox.Size = new System.Drawing.Size(220, 21); this.listComboBox.TabIndex = 0;
            this.okButton.Location = new System.Drawing.Point(22, 88); this.okButton.Name = StringTable.GetString(31951); this.okButton.Size = new System.Drawing.Size(98, 23); this.okButton.TabIndex = 1; this.okButton.Text = StringTable.GetString(31960); this.okButton.UseVisualStyleBackColor = true;this.okButton.Click += new System.EventHandler(this.OnOK);
            this.cancelButton.DialogResult = DialogResult.Cancel; this.cancelButton.Location = new System.Drawing.Point(137, 88); this.cancelButton.Name = StringTable.GetString(31781); this.cancelButton.Size = new System.Drawing.Size(105, 23); this.cancelButton.TabIndex = 2; this.cancelButton.Text = StringTable.GetString(31789); this.cancelButton.UseVisualStyleBackColor = true; this.cancelButton.Click += new System.EventHandler(this.OnCancel);
            this.AcceptButton = okButton; this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); this.AutoScaleMode = AutoScaleMode.Font; this.CancelButton = cancelButton; this.ClientSize = new System.Drawing.Size(274, 134); this.Controls.Add(this.cancelButton); this.Controls.Add(this.okButton); this.Controls.Add(this.listComboBox); this.Name = StringTable.GetString(31799); this.Text = StringTable.GetString(31807); this.ResumeLayout(false);}
    }
}
