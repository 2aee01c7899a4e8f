/*
 * Rhino command named with the shared prefix plus ExportPoints; it runs
 * GGRhinoUtil.Instance.extractNodes and casts the returned value to the command Result.
 */
using System;
using Rhino;
using Rhino.Commands;

namespace ZenviNia
{
    public class exportCoords : Command
    {
        public override Guid Id { get { return new Guid("{C81928AC-47F6-4fdc-ADB7-619D9B23809B}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ExportPoints"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return (Result) GGRhinoUtil.Instance.extractNodes();
        }
    }

}
