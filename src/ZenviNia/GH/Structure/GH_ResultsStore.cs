/*
 * Wraps three result objects as Grasshopper goo: an SGResultsStore, a ResultsExtract and a
 * StructLoads Result. GH_ResultsExtract also has two convert helpers that turn raw extracted
 * results into Grasshopper data. The tree form gives each outer list its own branch path, numbered
 * by position, and fills that branch through the list form. The list form maps every object to a
 * matching goo wrapper by testing its runtime type in a fixed order, and falls back to a number.
 * Objects that fit no test and cannot become a double are left out.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;
using Result = ZenviNia.Structure.StructLoads.Result;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultDBStore : GH_GG_Goo<SGResultsStore>
  {
    public GH_ResultDBStore() : base(new SGResultsStore()) { }
    public GH_ResultDBStore(SGResultsStore a) : base(a) { }
    public GH_ResultDBStore(GH_ResultDBStore a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultDBStore(this); }
    public override string TypeDescription { get { return "StructuralResultStore"; } }
    public override string TypeName { get { return "StructuralResultStore"; } }
  }

  public class GH_ResultsExtract : GH_GG_Goo<ResultsExtract>
  {
    /// <summary>
    /// Builds a data tree with one branch per outer list, at path {i} for index i. For example, two
    /// inner lists land on {0} and {1}, each filled by the list overload.
    /// </summary>
    internal static Grasshopper.Kernel.Data.GH_Structure<IGH_Goo> convert(List<List<object>> results)
    {
      Grasshopper.Kernel.Data.GH_Structure<IGH_Goo> ret = new Grasshopper.Kernel.Data.GH_Structure<IGH_Goo>();
      for (int i = 0; i < results.Count; i++)
      {
        // A null inner list is not converted; null is passed to AppendRange for that path, so what
        // happens to it rests on GH_Structure.
        List<IGH_Goo> result = results[i] == null ? null : convert(results[i]);
        ret.AppendRange(result, new Grasshopper.Kernel.Data.GH_Path(i));
      }
      return ret;
    }
    /// <summary>
    /// Maps each object to goo by trying one type after another. The first match wins, so the order
    /// of the tests decides the wrapper for an object that fits several types.
    /// </summary>
    internal static List<IGH_Goo> convert(List<object> results)
    {
      List<IGH_Goo> ret = new List<IGH_Goo>();
      foreach (object a in results)
      {
        Rhino.Geometry.Mesh meshA = a as Rhino.Geometry.Mesh;
        if (meshA != null)
          ret.Add(new Grasshopper.Kernel.Types.GH_Mesh(meshA));
        else
        {
          ResultSet2dElements result0 = a as ResultSet2dElements;
          if (result0 != null)
            ret.Add(new GH_ResultSet2dElements(result0));
          else
          {
            ResultSetNode result1 = a as ResultSetNode;
            if (result1 != null)
              ret.Add(new GH_ResultSetNode(result1));
            else
            {
              ResultSet2dElementsPrincipalStress result2 = a as ResultSet2dElementsPrincipalStress;
              if (result2 != null)
                ret.Add(new GH_ResultSetPrincipalStress(result2));
              else
              {
                ResultSet1dElements result3 = a as ResultSet1dElements;
                if (result3 != null)
                  ret.Add(new GH_ResultSet1dElements(result3));
                else
                {
                  ResultSet1dElementForces result4 = a as ResultSet1dElementForces;
                  if (result4 != null)
                    ret.Add(new GH_ResultSet1dElementForces(result4));
                  else
                  {
                    ResultSetModalFreq result5 = a as ResultSetModalFreq;
                    if (result5 != null)
                      ret.Add(new GH_ResultSetModalFreqs(result5));
                    else
                    {
                      SGResultsSetUtilisationSummary result6 = a as SGResultsSetUtilisationSummary;
                      if (result6 != null)
                        ret.Add(new GH_ResultSetSteelUtilisationSummary(result6));
                      else
                      {
                        ResultSetBucklingFactors result7 = a as ResultSetBucklingFactors;
                        if (result7 != null)
                          ret.Add(new GH_ResultSetBucklingFactors(result7));
                        else
                        {
                          ResultBaseReaction result8 = a as ResultBaseReaction;
                          if (result8 != null)
                            ret.Add(new GH_ResultBaseReaction(result8));
                          else
                          {
                            try
                            {
                              double az = Convert.ToDouble(a);
                              ret.Add(new Grasshopper.Kernel.Types.GH_Number(az));
                            }
                            catch (Exception) { }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      return ret;
    }
    /// <summary>
    /// Unlike the other constructors here, this one passes no value to the base.
    /// </summary>
    public GH_ResultsExtract() { }
    public GH_ResultsExtract(ResultsExtract a) : base(a) { }
    public GH_ResultsExtract(GH_ResultsExtract a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultsExtract(this); }
    public override string TypeDescription { get { return "Structural Result2dDerivedStress"; } }
    public override string TypeName { get { return "StrResult2dDerivedStress"; } }
  }

  public class GH_ResultsStore : GH_GG_Goo<Result>
  {
    public GH_ResultsStore() : base(new Result()) { }
    public GH_ResultsStore(Result a) : base(a) { }
    public GH_ResultsStore(GH_ResultsStore a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultsStore(this); }
    public override string TypeDescription { get { return "Structural Results"; } }
    public override string TypeName { get { return "StrResults"; } }
  }

}
