/*
 * Wraps a ResultSetModalFreq as Grasshopper goo. GH_ResultsExtract.convert emits this wrapper when
 * an extracted item is a modal frequency result set.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetModalFreqs : GH_GG_Goo<ResultSetModalFreq>
  {
    /// <summary>
    /// The default constructor seeds the wrapper with a new ResultSetModalFreq instead of leaving
    /// it without a value.
    /// </summary>
    public GH_ResultSetModalFreqs() : base(new ResultSetModalFreq()) { }
    public GH_ResultSetModalFreqs(ResultSetModalFreq a) : base(a) { }
    public GH_ResultSetModalFreqs(GH_ResultSetModalFreqs a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSetModalFreqs(this); }
    public override string TypeDescription { get { return "Structural ResultSetModalFrequencies"; } }
    public override string TypeName { get { return "StrResultSetModalFrequencies"; } }
  }
}
