/*
 * Rhino command, named with the shared prefix, that calls GGRhinoUtil.Instance.disableEventWatcher
 * and returns Success whenever that call returns, without checking any outcome.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;

namespace ZenviNia
{
    public class disableEventWatcher : Command
    {
        public override Guid Id { get { return new Guid("{FF560275-2751-42f2-83DF-5C56F123F288}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "DisableEventWatcher"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GGRhinoUtil.Instance.disableEventWatcher() ;
            return Result.Success;
        }
    }

}
