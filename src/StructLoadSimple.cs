/*
 * A scalar load whose constructor forwards to StructLoad; Parse splits a text record into fields
 * for ParseSimple, which returns null for every input.
 */
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

internal class StructLoadSimple : StructLoad
{
   internal StructLoadSimple(int appliedTo, int caseID, double load) : base(appliedTo, caseID, load) { }
   internal static StructLoadSimple Parse(string str, StructureModel.ScaleFactors scale)
   {
      return ParseSimple(StructObj.getFields(str), scale);
   }
   internal static StructLoadSimple ParseSimple(List<string> fields, StructureModel.ScaleFactors scale)
   {
      return null;
   }
}
