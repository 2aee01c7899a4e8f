/*
 * Rhino command that runs GGRhinoUtil.Instance.ConvertToIFC without asking for input and turns its
 * boolean into the command result: true gives Success and false gives Failure.
 */
using System;

using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;

namespace ZenviNia
{
    public class ggConvertToIFC : Command
    {
        public override Guid Id { get { return new Guid("{2BB1F46E-780A-4154-8BFB-3C82C9801DB4}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ConvertToIFC"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return (GGRhinoUtil.Instance.ConvertToIFC()) ? Rhino.Commands.Result.Success : Rhino.Commands.Result.Failure ;
        }
    }

}
