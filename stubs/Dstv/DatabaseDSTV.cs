// Replacement for the DSTV toolkit (namespace ZenviNia.DSTV): an in-memory table of substructures,
// nodes, boundary conditions, materials, cross sections and elements, written as plain line-based
// DSTV text: one "[TABLE]" line per table, a header line of column names, then one line per row
// with the values separated by semicolons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.DSTV
{
    public class DatabaseDSTV : IEnumerable<DstvEntity>
    {
        internal List<DstvEntity> mEntities = new List<DstvEntity>();
        public IEnumerator<DstvEntity> GetEnumerator() { return mEntities.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mEntities.GetEnumerator(); }
        internal static string F(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
        public bool WriteFile(string path)
        {
            StringBuilder sb = new StringBuilder("DSTV\n");
            foreach (IGrouping<Type, DstvEntity> table in mEntities.GroupBy(x => x.GetType()))
            {
                sb.Append("[" + table.Key.Name.ToUpperInvariant() + "]\n" + table.First().Header + "\n");
                foreach (DstvEntity e in table)
                    sb.Append(e.Row() + "\n");
            }
            File.WriteAllText(path, sb.ToString() + "END\n");
            return true;
        }
    }
    public abstract class DstvEntity
    {
        protected DstvEntity(DatabaseDSTV db) { db.mEntities.Add(this); }
        internal abstract string Header { get; }
        internal abstract string Row();
    }
    public enum SubStructureTypeEnum { THREE_DIM }
    /// <summary>A point; written as coordinates within the rows that use it.</summary>
    public class Vertex
    {
        public int NR;
        public double X, Y, Z;
        public Vertex(DatabaseDSTV db, double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vertex(DatabaseDSTV db, int nr, double x, double y, double z) : this(db, x, y, z) { NR = nr; }
        public override string ToString() { return DatabaseDSTV.F(X) + ";" + DatabaseDSTV.F(Y) + ";" + DatabaseDSTV.F(Z); }
    }
    public class SubStructure : DstvEntity
    {
        public int NR;
        public SubStructureTypeEnum TYP;
        public string BEZ;
        public Vertex Origin, XAxis, ZAxis;
        public SubStructure(DatabaseDSTV db, int nr, SubStructureTypeEnum type, string name, Vertex origin, Vertex xAxis, Vertex zAxis) : base(db)
        {
            NR = nr; TYP = type; BEZ = name; Origin = origin; XAxis = xAxis; ZAxis = zAxis;
        }
        internal override string Header { get { return "NR;TYP;BEZ;X0;Y0;Z0;XX;XY;XZ;ZX;ZY;ZZ"; } }
        internal override string Row() { return NR + ";" + TYP + ";" + BEZ + ";" + Origin + ";" + XAxis + ";" + ZAxis; }
    }
    public class Node : DstvEntity
    {
        public int NR;
        public SubStructure SubStructure;
        public Vertex Vertex;
        public Node(DatabaseDSTV db, int nr, SubStructure subStructure, Vertex vertex) : base(db) { NR = nr; SubStructure = subStructure; Vertex = vertex; }
        internal override string Header { get { return "NR;TS;X;Y;Z"; } }
        internal override string Row() { return NR + ";" + SubStructure.NR + ";" + Vertex; }
    }
    /// <summary>Per freedom: 1 where fixed, else 0, followed by the spring stiffness.</summary>
    public class Boundary_Condition : DstvEntity
    {
        public Node Node;
        public bool[] Fixed;
        public double[] Stiffness;
        Boundary_Condition(DatabaseDSTV db, Node node, bool[] fixedFreedoms, double[] stiffness) : base(db) { Node = node; Fixed = fixedFreedoms; Stiffness = stiffness; }
        /// <summary>The node's restraints and springs, or null for a free node.</summary>
        public static Boundary_Condition FromStructNode(DatabaseDSTV db, StructNode node, Node dstvNode)
        {
            StructNodeRestraint r = node.Restraint;
            StructNodeSupport s = node.Support;
            if (r == null && s == null)
                return null;
            return new Boundary_Condition(db, dstvNode, r == null ? new bool[6] : new bool[] { r.X, r.Y, r.Z, r.XX, r.YY, r.ZZ },
                s == null ? new double[6] : new double[] { s.X, s.Y, s.Z, s.XX, s.YY, s.ZZ });
        }
        internal override string Header { get { return "KNOTEN;UX;UY;UZ;PHIX;PHIY;PHIZ;CX;CY;CZ;CPHIX;CPHIY;CPHIZ"; } }
        internal override string Row() { return Node.NR + ";" + string.Join(";", Fixed.Select(x => x ? "1" : "0")) + ";" + string.Join(";", Stiffness.Select(DatabaseDSTV.F)); }
    }
    public class Material : DstvEntity
    {
        public int NR;
        public string BEZ;
        public double E, G, RHO, ALPHA_T;
        public Material(DatabaseDSTV db, string name) : base(db) { NR = db.OfType<Material>().Count(); BEZ = name; }
        internal override string Header { get { return "NR;BEZ;E;G;RHO;ALPHA_T"; } }
        internal override string Row() { return NR + ";" + BEZ + ";" + DatabaseDSTV.F(E) + ";" + DatabaseDSTV.F(G) + ";" + DatabaseDSTV.F(RHO) + ";" + DatabaseDSTV.F(ALPHA_T); }
    }
    public class Cross_Section : DstvEntity
    {
        public int NR;
        public string BEZ;
        public double A, IY, IZ, IT;
        Cross_Section(DatabaseDSTV db, int nr, string name) : base(db) { NR = nr; BEZ = name; }
        /// <summary>The section's number, name and properties, or null for a section without properties.</summary>
        public static Cross_Section FromSection(DatabaseDSTV db, StructPropSec section)
        {
            StructBaseProperties p = section.Properties;
            if (p == null)
                return null;
            return new Cross_Section(db, section.ID, section.Name) { A = p.A, IY = p.Iyy, IZ = p.Izz, IT = p.It };
        }
        internal override string Header { get { return "NR;BEZ;A;IY;IZ;IT"; } }
        internal override string Row() { return NR + ";" + BEZ + ";" + DatabaseDSTV.F(A) + ";" + DatabaseDSTV.F(IY) + ";" + DatabaseDSTV.F(IZ) + ";" + DatabaseDSTV.F(IT); }
    }
    public class Element : DstvEntity
    {
        public int NR;
        public string TYP;
        public List<Node> Nodes;
        public Cross_Section SectionStart, SectionEnd;
        public Material Material;
        public Element(DatabaseDSTV db, int nr, string type, List<Node> nodes, Cross_Section sectionStart, Cross_Section sectionEnd, Material material) : base(db)
        {
            NR = nr; TYP = type; Nodes = nodes; SectionStart = sectionStart; SectionEnd = sectionEnd; Material = material;
        }
        internal override string Header { get { return "NR;TYP;KNOTEN_A;KNOTEN_E;QS_A;QS_E;MAT"; } }
        internal override string Row()
        {
            return NR + ";" + TYP + ";" + string.Join(";", Nodes.Select(x => x == null ? "" : x.NR.ToString())) + ";" + SectionStart.NR + ";" + SectionEnd.NR + ";" + (Material == null ? "" : Material.NR.ToString());
        }
    }
}
