/*
 * Wraps unit enumerations as Grasshopper values by deriving from GH_SSIEnum. Each class gives its
 * parameterless constructor a fixed default unit and passes any explicit unit straight to the
 * base.
 */
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH
{
	#region Units classes
	public class GH_ForcePerLength : GH_SSIEnum<Units.ForcePerLength>
	{
		public GH_ForcePerLength() : base(Units.ForcePerLength.kipPerFoot) { }
		public GH_ForcePerLength(Units.ForcePerLength e) : base(e) { }
	}
	public class GH_Stress : GH_SSIEnum<Units.Stress>
	{
		public GH_Stress() : base(Units.Stress.psi) { }
		public GH_Stress(Units.Stress e) : base(e) { }
	}
	/// <summary>
	/// Shares the Units.Stress enumeration with GH_Stress and differs only in its default unit, psf
	/// instead of psi.
	/// </summary>
	public class GH_Pressure : GH_SSIEnum<Units.Stress>
	{
		public GH_Pressure() : base(Units.Stress.psf) { }
		public GH_Pressure(Units.Stress e) : base(e) { }
	}
	public class GH_ForceUnit : GH_SSIEnum<Units.Force>
	{
		public GH_ForceUnit() : base(Units.Force.kip) { }
		public GH_ForceUnit(Units.Force e) : base(e) { }
	}
	public class GH_MomentUnit : GH_SSIEnum<Units.Moment>
	{
		public GH_MomentUnit() : base(Units.Moment.kipinch) { }
		public GH_MomentUnit(Units.Moment e) : base(e) { }
	}
	public class GH_MassUnit : GH_SSIEnum<Units.Mass>
	{
		public GH_MassUnit() : base(Units.Mass.kg) { }
		public GH_MassUnit(Units.Mass e) : base(e) { }
	}
	#endregion // Units classes
}
