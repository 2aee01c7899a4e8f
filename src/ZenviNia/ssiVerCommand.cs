/*
 * Rhino command that prints the running assembly's name and version on the command line and
 * returns Success.
 */
using System;
using System.Reflection;

using Rhino ;
using Rhino.Commands ;
using Rhino.Input.Custom ;
using Rhino.Input ;
using Rhino.Runtime ;
using Rhino.UI ;
using Rhino.DocObjects ;

namespace ZenviNia
{
    public class ssiVerCommand : Command
    {
        public override Guid Id { get { return new Guid("{99CEF9FE-E477-4f07-A80E-FDE0B62E84E8}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "Version"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // AssemblyName.ToString gives the full display name, which already contains
            // "Version=", so the version appears twice: once inside the name and once after "
            // Version ".
            RhinoApp.Write(currentAssembly.GetName()?.ToString() + " Version " + currentAssembly.GetName().Version.ToString() + "\n");
            return Rhino.Commands.Result.Success;
        }
    }

}
