/*
 * Rhino command named with the shared prefix plus GetSelectSummary; it hands the work to
 * GGRhinoUtil.Instance.getSummary and casts the returned value straight into the command's Result.
 */
using System;

using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;

namespace ZenviNia
{
    public class getSelectionSumm : Command
    {
        public override Guid Id { get { return new Guid("{D3BD6879-9132-45ba-B082-9EE153F25D57}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "GetSelectSummary"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return (Result) GGRhinoUtil.Instance.getSummary() ;
        }
    }

}
