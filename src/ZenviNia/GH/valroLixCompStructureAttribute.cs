/*
 * Gives derived components a shared base whose constructor fixes their category and suffixes the
 * subcategory.
 */
using Grasshopper.Kernel;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH
{
	public abstract class valroLixCompStructureAttribute : valroLixComp
    {
		/// <summary>
		/// The subcategory is valroLix.mGHSubCat with "Att" appended, so "X" becomes "XAtt".
		/// </summary>
		public valroLixCompStructureAttribute(string sName, string sAbbreviation, string sDescription)
			: base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Att")
		{ }
	}
}
