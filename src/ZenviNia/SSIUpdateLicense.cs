/*
 * Rhino command named with the shared command prefix plus ZZLicenseUpdate; it casts the value from
 * GGRhinoUtil.Instance.updateLicense straight to a Rhino command Result and returns it.
 */
using System;

using Rhino ;
using Rhino.Commands ;
using Rhino.Input.Custom ;
using Rhino.Input ;
using Rhino.Runtime ;
using Rhino.UI ;
using Rhino.DocObjects ;

namespace ZenviNia
{
    public class SSIUpdateLicense : Command
    {
        public override Guid Id { get { return new Guid("{01D08A9B-CCA1-4175-81DF-A284E1C516B0}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ZZLicenseUpdate"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return (Result) GGRhinoUtil.Instance.updateLicense() ;
        }

    }
}
