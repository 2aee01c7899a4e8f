/*
 * Parse splits a text record into fields and passes them, with default scale factors, to
 * ParseFields.
 */
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

internal class StructLoadDistributed : StructLoadDist, IStructDistributedLoad
{
   internal double Scale;
   public StructLoadDistributed() : base() { }
   internal static StructLoadDistributed Parse(string str)
   {
      return ParseFields(StructObj.getFields(str), new StructureModel.ScaleFactors());
   }
   internal static StructLoadDistributed ParseFields(List<string> fields, StructureModel.ScaleFactors scale)
   {
      // Every path returns null; a non-null list first has its cleaned first field compared,
      // ignoring case, with a table string.
      if (fields == null)
         return null;
      string.Compare(TextFields.Clean(fields[0]), StringTable.GetString(11854), true);
      return null;
   }
}
