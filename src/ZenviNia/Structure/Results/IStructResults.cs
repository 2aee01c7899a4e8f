/*
 * Each class stores one analysis result for a node or element and turns it into a single delimited
 * text row. The id and load case go to the Result base constructor, and each subclass adds its own
 * values. ToString prefixes node rows with "Node" and element rows with "Elem", and formats every
 * double with ggBasic.ni. Some rows use literal ";" separators while others take their separators
 * from StringTable.GetString, so the text of those rows depends on that table.
 */
namespace ZenviNia.Structure.Results
{
	/// <summary>
	/// The base receives case 0 and the load case is kept as a string, so ToString writes mCaseStr
	/// where the other result types write mCase.
	/// </summary>
	public class ResultNodeMass : Result
	{
		/// <summary>
		/// The constructor sets none of these, so each stays 0 until assigned; ToString writes them
		/// in declared order after the case string.
		/// </summary>
		public double mMass, mIXX, mIYY, mIZZ, mIXY, mIYZ, mIZX;
		public string mCaseStr = "";
		public ResultNodeMass(int node, string loadCase) : base(node,0) { mCaseStr = loadCase; }
		public override string ToString()
		{
			return "Node " + mID.ToString() + ";" + mCaseStr + ";" + mMass.ToString(ggBasic.ni) + ";" + mIXX.ToString(ggBasic.ni) + ";" + mIYY.ToString(ggBasic.ni) + ";" + mIZZ.ToString(ggBasic.ni) + ";" + mIXY.ToString(ggBasic.ni) + ";" + mIYZ.ToString(ggBasic.ni) + ";" + mIZX.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeRotation : Result
	{
		internal Rhino.Geometry.Vector3d Rotation;
		public ResultNodeRotation(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { Rotation = new Rhino.Geometry.Vector3d(x, y, z); }
		public override string ToString()
		{
			// Every field is joined with the same string-table entry rather than a literal, giving
			// five fields: id, case and the three rotation components.
			return "Node " + mID.ToString() + StringTable.GetString(9407) + mCase.ToString() + StringTable.GetString(9407) + Rotation.X.ToString(ggBasic.ni) + StringTable.GetString(9407) + Rotation.Y.ToString(ggBasic.ni) + StringTable.GetString(9407) + Rotation.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeReactionForce : Result
	{
		internal Rhino.Geometry.Vector3d ReactionForce;
		public ResultNodeReactionForce(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { ReactionForce = new Rhino.Geometry.Vector3d(x, y, z); }
		public override string ToString()
		{
			return "Node " + mID.ToString() + ";" + mCase.ToString() + ";" + ReactionForce.X.ToString(ggBasic.ni) + ";" + ReactionForce.Y.ToString(ggBasic.ni) + ";" + ReactionForce.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeReactionMoment : Result
	{
		internal Rhino.Geometry.Vector3d ReactionMoment;
		public ResultNodeReactionMoment(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { ReactionMoment = new Rhino.Geometry.Vector3d(x, y, z); }
		public override string ToString()
		{
			// Fields are joined with "; " including a space, so after a split on ';' every field
			// but the first starts with a space.
			return "Node " + mID.ToString() + "; " + mCase.ToString() + "; " + ReactionMoment.X.ToString(ggBasic.ni) + "; " + ReactionMoment.Y.ToString(ggBasic.ni) + "; " + ReactionMoment.Z.ToString(ggBasic.ni);
		}
	}
	/// <summary>
	/// The constructor parameter named node is stored as the id that ToString writes after the
	/// "Elem" prefix.
	/// </summary>
	public class ResultElemDisplacement : Result
	{
		internal Rhino.Geometry.Vector3d StartDisplacement, EndDisplacement;
		public ResultElemDisplacement(int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ) : base(node, loadCase)
		{
			StartDisplacement = new Rhino.Geometry.Vector3d(startX, startY, startZ); EndDisplacement = new Rhino.Geometry.Vector3d(endX, endY, endZ);
		}
		public override string ToString()
		{
			// The id and case are written again before the end vector, so the end part carries its
			// own identifiers; the joining strings are several different string-table entries.
			return "Elem " + mID.ToString() + StringTable.GetString(11930) + mCase.ToString() + StringTable.GetString(11510) + StartDisplacement.X.ToString(ggBasic.ni) + StringTable.GetString(11930) + StartDisplacement.Y.ToString(ggBasic.ni) + StringTable.GetString(11930) + StartDisplacement.Z.ToString(ggBasic.ni) + StringTable.GetString(11514) + mID.ToString() + StringTable.GetString(11930) + mCase.ToString() + StringTable.GetString(11483) + EndDisplacement.X.ToString(ggBasic.ni) + StringTable.GetString(11930) + EndDisplacement.Y.ToString(ggBasic.ni) + StringTable.GetString(11930) + EndDisplacement.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElemRotation : Result
	{
		internal Rhino.Geometry.Vector3d StartRotation, EndRotation;
		public ResultElemRotation(int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ) : base(node, loadCase)
		{
			StartRotation = new Rhino.Geometry.Vector3d(startX, startY, startZ); EndRotation = new Rhino.Geometry.Vector3d(endX, endY, endZ);
		}
		public override string ToString()
		{
			// Same layout as the displacement row, with rotation vectors and a separate set of
			// string-table entries.
			return "Elem " + mID.ToString() + StringTable.GetString(8753) + mCase.ToString() + StringTable.GetString(8735) + StartRotation.X.ToString(ggBasic.ni) + StringTable.GetString(8753) + StartRotation.Y.ToString(ggBasic.ni) + StringTable.GetString(8753) + StartRotation.Z.ToString(ggBasic.ni) + StringTable.GetString(8803) + mID.ToString() + StringTable.GetString(8753) + mCase.ToString() + StringTable.GetString(8814) + EndRotation.X.ToString(ggBasic.ni) + StringTable.GetString(8753) + EndRotation.Y.ToString(ggBasic.ni) + StringTable.GetString(8753) + EndRotation.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dForce : Result
	{
		/// <summary>
		/// The three terms are packed as X = xx, Y = yy, Z = xy, and ToString writes them in that
		/// order after the position.
		/// </summary>
		internal Rhino.Geometry.Vector3d Force2d;
		internal int Position;
		public ResultElem2dForce(int elem, int loadCase, int pos, double xx, double yy, double xy) : base(elem,loadCase) { Position = pos;  Force2d = new Rhino.Geometry.Vector3d(xx, yy, xy); }
		public override string ToString()
		{
			return "Elem " + mID.ToString() + ";" + mCase.ToString() + ";" + Position.ToString() + ";"  + Force2d.X.ToString(ggBasic.ni) + ";" + Force2d.Y.ToString(ggBasic.ni) + ";" + Force2d.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dMoment : Result
	{
		/// <summary>
		/// Packed like the force type: X = xx, Y = yy, Z = xy.
		/// </summary>
		internal Rhino.Geometry.Vector3d Moment2d;
		internal int Position;
		public ResultElem2dMoment(int elem, int loadCase, int pos, double xx, double yy, double xy) : base(elem, loadCase) { Position = pos; Moment2d = new Rhino.Geometry.Vector3d(xx, yy, xy); }
		public override string ToString()
		{
			return "Elem " + mID.ToString() + ";" + mCase.ToString() + ";" + Position.ToString() + ";" + Moment2d.X.ToString(ggBasic.ni) + ";" + Moment2d.Y.ToString(ggBasic.ni) + ";" + Moment2d.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dShear : Result
	{
		/// <summary>
		/// With only two components a Vector2d is used, so this row has one value field fewer than
		/// the force and moment rows.
		/// </summary>
		internal Rhino.Geometry.Vector2d Shear2d;
		internal int Position;
		public ResultElem2dShear(int elem, int loadCase, int pos, double x, double y) : base(elem, loadCase) { Position = pos;  Shear2d = new Rhino.Geometry.Vector2d(x, y); }
		public override string ToString()
		{
			return "Elem " + mID.ToString() + ";" + mCase.ToString() + ";" + Position.ToString() + ";" + Shear2d.X.ToString(ggBasic.ni) + ";" + Shear2d.Y.ToString(ggBasic.ni);
		}
	}
}
