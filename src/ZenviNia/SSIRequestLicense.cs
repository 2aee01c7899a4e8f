/*
 * Rhino command named from ggPluginAssembly.mLicRequest; it passes the whole licence request to
 * GGRhinoUtil.Instance.requestLicense and returns that Result unchanged.
 */
using System;

using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;
using Rhino.Input;
using Rhino.Runtime;
using Rhino.UI;
using Rhino.DocObjects;

namespace ZenviNia
{
    public class SSIRequestLicense : Command
    {
        public override Guid Id { get { return new Guid("{94D10A6E-F392-41e2-8CFF-D44725C97EE7}"); } }
        public override string EnglishName { get { return ggPluginAssembly.mLicRequest; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return GGRhinoUtil.Instance.requestLicense() ;
        }
    }
}
