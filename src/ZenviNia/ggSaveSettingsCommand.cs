/*
 * Rhino command named with the shared prefix plus SaveSettings. It calls
 * GGRhinoUtil.Instance.SaveAppSettings, ignores any outcome, and returns Success whenever that
 * call returns.
 */
using System ;

using Rhino ;
using Rhino.Commands ;
using Rhino.Input.Custom ;
using Rhino.Input ;
using Rhino.Runtime ;
using Rhino.UI ;
using Rhino.DocObjects ;

namespace ZenviNia
{
    public class ggSaveSettingsCommand : Command
    {
        public override Guid Id { get { return new Guid("{256F95CB-0F3C-499D-8EA3-4254DF87AED0}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "SaveSettings"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GGRhinoUtil.Instance.SaveAppSettings() ;
            return Rhino.Commands.Result.Success ;
        }
    }
}
