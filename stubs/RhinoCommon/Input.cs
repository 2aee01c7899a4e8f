// Stand-in for the Rhino 8 host SDK (RhinoCommon): command-line input. Rhino asks the user; here every
// Get() takes the next answer from RhinoGet.Answers, which the host fills. An empty queue cancels.
// Answers: "" = Enter; an option name ("Name", or "Name=Value" to set it) picks that option; for GetObject
// the object id(s), separated by commas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.DocObjects;

namespace Rhino.Input
{
    /// <summary>
    /// Fakes Rhino's command-line getters for scripted runs: GetString and each getter's Get read
    /// the shared Answers queue, and GetBaseClass.Next matches an answer to a registered option,
    /// toggling or setting its value, or else passes the text on. GetObject then looks the ids up
    /// in the active document and filters them by GeometryFilter.
    /// </summary>
    public enum GetResult
    {
        NoResult = 0, Cancel = 1, Nothing = 2, Option = 3, Number = 4, Color = 5, Undo = 6, Miss = 7, Point = 8, Point2d = 9,
        Line2d = 10, Rectangle2d = 11, Object = 12, String = 13, CustomMessage = 14, Timeout = 15, Circle = 16, Plane = 17,
        Cylinder = 18, Sphere = 19, Angle = 20, Distance = 21, Direction = 22, Frame = 23, ExitRhino = 0x0FFFFFFF
    }

    public static class RhinoGet
    {
        public static readonly Queue<string> Answers = new Queue<string>();
        public static Commands.Result GetString(string prompt, bool acceptNothing, ref string outputString)
        {
            if (Answers.Count == 0) return Commands.Result.Cancel;
            string a = Answers.Dequeue() ?? ""; RhinoApp.WriteLine(prompt + ": " + a);
            if (a.Length == 0) return acceptNothing ? Commands.Result.Nothing : Commands.Result.Cancel;
            outputString = a; return Commands.Result.Success;
        }
    }
}

namespace Rhino.Input.Custom
{
    public class OptionToggle
    {
        internal readonly string mOff, mOn;
        public OptionToggle(bool initialValue, string offValue, string onValue) { CurrentValue = initialValue; mOff = offValue; mOn = onValue; }
        public bool CurrentValue { get; set; }
    }
    public class OptionDouble
    {
        public OptionDouble(double initialValue) { CurrentValue = initialValue; }
        public double CurrentValue { get; set; }
    }

    public class CommandLineOption
    {
        internal CommandLineOption(int index, string name) { Index = index; EnglishName = name; }
        public int Index { get; }
        public string EnglishName { get; }
    }

    public abstract class GetBaseClass
    {
        readonly List<(CommandLineOption opt, object value)> mOptions = new List<(CommandLineOption, object)>();
        bool mAcceptNothing;
        CommandLineOption mOption;
        internal GetResult mResult = GetResult.NoResult;
        internal readonly List<ObjRef> mObjects = new List<ObjRef>();
        public string Prompt { get; private set; } = "";
        public void SetCommandPrompt(string prompt) { Prompt = prompt; }
        public void AcceptNothing(bool enable) { mAcceptNothing = enable; }
        public int AddOptionToggle(string englishName, ref OptionToggle toggleValue) => AddOpt(englishName, toggleValue);
        public int AddOptionDouble(string englishName, ref OptionDouble numberValue) => AddOpt(englishName, numberValue);
        int AddOpt(string name, object value) { var o = new CommandLineOption(mOptions.Count + 1, name); mOptions.Add((o, value)); return o.Index; }
        public void ClearCommandOptions() => mOptions.Clear();
        public CommandLineOption Option() => mOption;
        public Commands.Result CommandResult()
        {
            switch (mResult)
            {
                case GetResult.Cancel: case GetResult.NoResult: return Commands.Result.Cancel;
                case GetResult.Nothing: return Commands.Result.Nothing;
                case GetResult.ExitRhino: return Commands.Result.ExitRhino;
                default: return Commands.Result.Success;
            }
        }
        internal static double? Num(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : (double?)null;
        internal string Next()
        {
            mOption = null; mObjects.Clear();
            if (RhinoGet.Answers.Count == 0) { mResult = GetResult.Cancel; return null; }
            string a = RhinoGet.Answers.Dequeue() ?? "";
            RhinoApp.WriteLine(Prompt + ": " + a);
            if (a.Length == 0) { mResult = mAcceptNothing ? GetResult.Nothing : GetResult.Cancel; return null; }
            int eq = a.IndexOf('=');
            string name = eq < 0 ? a : a.Substring(0, eq), val = eq < 0 ? null : a.Substring(eq + 1);
            var hit = mOptions.FirstOrDefault(o => string.Equals(o.opt.EnglishName, name.Trim(), StringComparison.OrdinalIgnoreCase));
            if (hit.opt != null)
            {
                mOption = hit.opt; mResult = GetResult.Option;
                if (hit.value is OptionToggle t) t.CurrentValue = val == null ? !t.CurrentValue : string.Equals(val.Trim(), t.mOn, StringComparison.OrdinalIgnoreCase);
                else if (hit.value is OptionDouble d && Num(val) is double dv) d.CurrentValue = dv;
                return null;
            }
            mResult = GetResult.String; return a;
        }
    }

    public class GetOption : GetBaseClass
    {
        public GetResult Get() { if (Next() != null) mResult = GetResult.Cancel; return mResult; }
    }

    public class GetObject : GetBaseClass
    {
        public ObjectType GeometryFilter { get; set; } = ObjectType.AnyObject;
        /// <summary>
        /// The body is empty here, whereas in Rhino this stops already selected objects from being
        /// taken; in this stub preselection never takes part.
        /// </summary>
        public void DisablePreSelect() { }
        public ObjRef Object(int index) => mObjects[index];
        public int ObjectCount => mObjects.Count;
        public GetResult Get() => GetMultiple(1, 1);
        public GetResult GetMultiple(int minimumNumber, int maximumNumber)
        {
            var a = Next(); if (a == null) return mResult;
            var doc = RhinoDoc.ActiveDoc;
            foreach (var s in a.Split(','))
            {
                var o = Guid.TryParse(s.Trim(), out var id) ? doc?.Objects.Find(id) : null;
                if (o == null || (o.ObjectType & GeometryFilter) == 0) { mObjects.Clear(); return mResult = GetResult.Cancel; }
                mObjects.Add(new ObjRef(o));
            }
            if (mObjects.Count < Math.Max(1, minimumNumber) || (maximumNumber > 0 && mObjects.Count > maximumNumber)) { mObjects.Clear(); return mResult = GetResult.Cancel; }
            return mResult = GetResult.Object;
        }
    }
}
