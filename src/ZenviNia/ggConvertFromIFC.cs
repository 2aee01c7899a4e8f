/*
 * Rhino command that runs GGRhinoUtil.Instance.convertFromIFC without gathering options and maps
 * its boolean to the command result: true gives Success and false gives Failure.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;

namespace ZenviNia
{
    public class ggConvertFromIFC : Command
    {
        public override Guid Id { get { return new Guid("{046D4309-6D66-41C2-B63F-42FCD3C40D32}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ConvertFromIFC"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return GGRhinoUtil.Instance.convertFromIFC() ? Rhino.Commands.Result.Success : Rhino.Commands.Result.Failure ;
        }
    }

}
