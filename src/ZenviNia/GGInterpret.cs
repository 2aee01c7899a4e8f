using System;
using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;

namespace ZenviNia
{
    [CommandStyle(Style.ScriptRunner)]
    public class GGInterpret : Command
    {
        public override string EnglishName
        {
            get { return "ggInterpretSpaceGass"; }
        }

        public override Guid Id { get { return new Guid("{F966D511-EDAA-44fd-A6FB-9D5961EF0353}"); } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GetOption go = new GetOption();
            // True means File and false means Clipboard; this value goes to openModel as its
            // from-file flag.
            OptionToggle optClipboard = new OptionToggle(true, "Clipboard", "File");
            int gsIndex = go.AddOptionToggle("Input", ref optClipboard);
            go.AcceptNothing(true);
            Rhino.Input.GetResult res = go.Get();
            // Keeps prompting while the user only toggles the option, so a press of Enter or
            // Escape ends the loop.
            while (res == Rhino.Input.GetResult.Option)
                res = go.Get();
            if (res == Rhino.Input.GetResult.Cancel)
                return Rhino.Commands.Result.Cancel;
            // Any other non-option result runs openModel, with an empty file
            // name and dialogs allowed only in interactive mode.
            return GGRhinoUtil.Instance.openModel(doc, "", optClipboard.CurrentValue, RunMode.Interactive == mode) ? Rhino.Commands.Result.Success : Rhino.Commands.Result.Failure ;
        }
    }
}
