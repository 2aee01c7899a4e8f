/*
 * Represents a combination as parallel lists of case IDs and scale factors, matched by position.
 * ToString turns the pairs into text records, and BuildLoadGroup turns the combination into an IFC
 * load group that gathers the groups of its member cases or of nested combinations.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.StructLoads
{
   /// <summary>
   /// Named load combination comprising multiple load cases each of which is scaled differently (ie load combinations, load cases combinations, combination cases).
   /// </summary>
   public class StructLoadCaseCombination : StructLoadCase
   {
      private IfcStructuralLoadGroup mIfcCombination;
      internal List<int> CaseIds = new List<int>();
      internal List<double> Factors = new List<double>();
      /// <summary>
      /// Load case combination constructor.
      /// </summary>
      public StructLoadCaseCombination() : base()
      {          
      }
      /// <summary>
      /// A non-empty case list is kept as the same list object, while factors are copied into the
      /// existing list; null or empty arguments leave the lists empty.
      /// </summary>
      internal StructLoadCaseCombination(int id, string name, List<int> cases, List<double> sf) : base(id, name)
      {
         if (cases != null && cases.Count > 0)
            CaseIds = cases;
         if (sf != null && sf.Count > 0)
            Factors.AddRange(sf);
      }
      public override string ToString()
      {
         string res = "";
         for (int i = 0; i < CaseIds.Count; i++)
         {
            // Missing factors default to 1 and near-zero ones drop the case: cases [1, 2, 3] with
            // factors [1.2, 0] write case 1 at 1.2 and case 3 at 1.
            double sf = 1.0;
            if(i < Factors.Count)
               sf = Factors[i];
            if (Math.Abs(sf) < 1e-06)
               continue;
            res += StringTable.GetString(11958) + ID.ToString() + StringTable.GetString(11961) + CaseIds[i].ToString() + StringTable.GetString(11961) + sf.ToString(valleBex.niDOT) + StringTable.GetString(11915);
         }
         return res;
      }
      internal void BuildLoadGroup(IfcStructuralAnalysisModel model, List<int> cases)
      {
         List<IfcStructuralLoadGroup> loadgroups = new List<IfcStructuralLoadGroup>(CaseIds.Count);
         // Each ID is tried as a load case first, then as a combination, whose group is built on
         // demand and kept for reuse; IDs matching neither are skipped.
         foreach (int i in CaseIds)
         {
            StructLoadCase lc = ModelContext.mModel.mLoadCases[i];
            if (lc != null)
               loadgroups.Add((IfcStructuralLoadGroup)lc.IfcLoadCase);
            else
            {
               StructLoadCaseCombination lcc = ModelContext.mModel.mLoadCaseCombinations[i];
               if (lcc != null)
               {
                  if (lcc.mIfcCombination == null)
                     lcc.BuildLoadGroup(model, cases);
                  loadgroups.Add(lcc.mIfcCombination);
               }
            }
         }
         // The combination's ID is stored in the group's Description.
         mIfcCombination = new IfcStructuralLoadGroup(model, Name, Factors, loadgroups, false)
            {  Description = ID.ToString()};
      }
      internal static string CombinationLabel = StringTable.GetString(11982);
   }
}
