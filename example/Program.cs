// The hosts' part, and no more: loads the ZenviNia assembly as Rhino and Grasshopper do (by reflection),
// runs a Rhino command by its English name, and solves a small Grasshopper definition written as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino;
using Rhino.Geometry;

/// <summary>
/// Each run works in one process against one fresh Rhino document.
/// </summary>
static class Program
{
    /// <summary>
    /// The loaded ZenviNia assembly, set in Main before any handler runs; every handler finds its
    /// types here by reflection.
    /// </summary>
    static Assembly Plugin;

    static int Main(string[] args)
    {
        // Exit codes: 2 for usage or an unknown command, 1 for a failed load, command or solve,
        // and 0 otherwise.
        if (args.Length < 2)
        {
            Console.WriteLine("usage: ZenviNia.Host rhino load | rhino run <EnglishName> [answers...] | gh list | gh solve <file>");
            return 2;
        }
        Plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenviNia.dll"));
        // Made active before any plug-in code runs, since commands run against RhinoDoc.ActiveDoc
        // and the plug-in reads it too.
        RhinoDoc.ActiveDoc = RhinoDoc.Create(null);
        // Hides the licence message box so that nothing waits for a click; the check itself stays.
        Plugin.GetType("ZenviNia.valroLixUtil").GetProperty("LicenseSuppression").SetValue(null, true);
        // The first two arguments pick the handler, e.g. "gh solve model.txt" gives "gh solve";
        // later arguments belong to that handler.
        switch (args[0] + " " + args[1])
        {
            case "rhino load": return LoadPlugIn() == Rhino.PlugIns.LoadReturnCode.Success ? 0 : 1;
            case "rhino run": return RunCommand(args[2], args.Skip(3));
            case "gh list": return ListComponents();
            case "gh solve": return Solve(File.ReadAllLines(args[2]));
        }
        Console.WriteLine("unknown command: " + args[0] + " " + args[1]);
        return 2;
    }

    static Rhino.PlugIns.LoadReturnCode LoadPlugIn()
    {
        // The first concrete PlugIn subclass is the one loaded; true lets a non-public constructor
        // be used.
        Type t = Plugin.GetTypes().First(x => typeof(Rhino.PlugIns.PlugIn).IsAssignableFrom(x) && !x.IsAbstract);
        var plugin = (Rhino.PlugIns.PlugIn)Activator.CreateInstance(t, true);
        string error = "";
        Rhino.PlugIns.LoadReturnCode rc;
        // A throwing Load is reported as ErrorShowDialog with the innermost exception's message,
        // so the caller still gets a code.
        try { rc = plugin.Load(ref error); }
        catch (Exception e) { rc = Rhino.PlugIns.LoadReturnCode.ErrorShowDialog; error = e.GetBaseException().Message; }
        Console.WriteLine("load " + t.Name + ": " + rc + (string.IsNullOrEmpty(error) ? "" : " (" + error + ")"));
        return rc;
    }

    static int RunCommand(string name, IEnumerable<string> answers)
    {
        // The plug-in is loaded first and its result ignored, so the command is still tried after
        // a failed load.
        LoadPlugIn();
        // Answers are queued in the order given before any command runs.
        foreach (string a in answers)
            Rhino.Input.RhinoGet.Answers.Enqueue(a);
        // Every concrete command class is built just to read its EnglishName; the first
        // case-insensitive match runs and the rest are skipped.
        foreach (Type t in Plugin.GetTypes().Where(x => typeof(Rhino.Commands.Command).IsAssignableFrom(x) && !x.IsAbstract))
        {
            var cmd = (Rhino.Commands.Command)Activator.CreateInstance(t, true);
            if (!string.Equals(cmd.EnglishName, name, StringComparison.OrdinalIgnoreCase))
                continue;
            Rhino.Commands.Result r;
            try { r = cmd.Run(RhinoDoc.ActiveDoc); }
            catch (Exception e) { Console.WriteLine(name + ": " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message); return 1; }
            // The object count shows what the command left in the fresh document.
            Console.WriteLine(name + ": " + r + ", document objects: " + RhinoDoc.ActiveDoc.Objects.Count());
            return r == Rhino.Commands.Result.Success ? 0 : 1;
        }
        Console.WriteLine("no command named " + name);
        return 2;
    }

    static IEnumerable<Type> ComponentTypes()
    {
        // Only classes with a public parameterless constructor qualify, because listing and
        // solving create them with Activator.CreateInstance(t).
        return Plugin.GetTypes().Where(x => typeof(GH_Component).IsAssignableFrom(x) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null);
    }

    static int ListComponents()
    {
        foreach (Type t in ComponentTypes().OrderBy(x => x.Name))
        {
            try
            {
                // A component whose constructor throws gets a line with the message, and the
                // listing goes on.
                var c = (GH_Component)Activator.CreateInstance(t);
                Console.WriteLine(t.Name + " | " + c.Name + " | " + c.NickName + " | " + c.Category + "/" + c.SubCategory + " | " + c.Exposure);
            }
            catch (Exception e) { Console.WriteLine(t.Name + " | " + e.GetBaseException().Message); }
        }
        return 0;
    }

    // One component a line: id = ClassOrName input=value ... input=otherId.Output ("Input Name"=value for a
    // name with spaces)
    static int Solve(string[] lines)
    {
        // A wire is resolved only to an id from an earlier line, so solving in file order computes
        // every source before the components that read it.
        var comps = new Dictionary<string, GH_Component>();
        var order = new List<string>();
        foreach (string raw in lines)
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            List<string> words = Words(line);
            string id = words[0];
            // words[1] is the "=", so words[2] names the component: class name first, then Name or
            // NickName, which builds each candidate to read them.
            Type t = ComponentTypes().FirstOrDefault(x => x.Name == words[2])
                ?? ComponentTypes().FirstOrDefault(x => { var c = (GH_Component)Activator.CreateInstance(x); return c.Name == words[2] || c.NickName == words[2]; });
            if (t == null) { Console.WriteLine(id + ": no component " + words[2]); return 1; }
            var comp = (GH_Component)Activator.CreateInstance(t);
            foreach (string w in words.Skip(3))
            {
                int eq = w.IndexOf('=');
                // Quotes are trimmed from the key because Words keeps them, so "Start Point"=1,2,3
                // gives the key Start Point.
                string key = w.Substring(0, eq).Trim('"');
                IGH_Param p = comp.Params.Input.FirstOrDefault(x => x.Name == key || x.NickName == key);
                if (p == null) { Console.WriteLine(id + ": no input " + key); return 1; }
                string v = w.Substring(eq + 1);
                // A value is a wire only with exactly one dot and a known id before it: with id a,
                // a.Result wires, while 1.5 splits into 1 and 5, finds no id 1 and becomes a
                // double.
                string[] wire = v.Split('.');
                // Otherwise [1;2;3] becomes three values in branch {0}, and anything else one
                // value at index 0 of branch {0}.
                if (wire.Length == 2 && comps.ContainsKey(wire[0]))
                    p.AddSource(comps[wire[0]].Params.Output.First(x => x.Name == wire[1] || x.NickName == wire[1]));
                else if (v.StartsWith("[") && v.EndsWith("]"))
                    p.AddVolatileDataList(new GH_Path(0), v.Substring(1, v.Length - 2).Split(';').Select(Value).ToList());
                else
                    p.AddVolatileData(new GH_Path(0), 0, Value(v));
            }
            comps[id] = comp;
            order.Add(id);
        }
        foreach (string id in order)
        {
            GH_Component comp = comps[id];
            // Components upstream have already computed, so wired inputs find their data.
            comp.ComputeData();
            Console.WriteLine(id + " = " + comp.GetType().Name);
            // Each output prints all its items across branches, joined by "; ".
            foreach (IGH_Param o in comp.Params.Output)
                Console.WriteLine("  " + o.NickName + ": " + string.Join("; ", o.VolatileData.AllData(true).Select(Show)));
            // Runtime messages are printed by level but leave the exit code at 0 once parsing has
            // succeeded.
            foreach (GH_RuntimeMessageLevel level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Remark })
                foreach (string m in comp.RuntimeMessages(level))
                    Console.WriteLine("  " + level + ": " + m);
        }
        return 0;
    }

    static string Show(Grasshopper.Kernel.Types.IGH_Goo g)
    {
        // Null items print as <null>; a ToString that throws prints the type name and the message
        // instead.
        try { return g == null ? "<null>" : g.ToString(); }
        catch (Exception e) { return g.TypeName + " (" + e.GetBaseException().Message + ")"; }
    }

    /// <summary>
    /// Tried in this order: a quoted "12" stays a string with its quotes trimmed; 3 is an int and
    /// 3.0 a double, since int is tried first; true or False is a bool; 1,2,3 is a Point3d of three
    /// invariant-culture doubles; anything else, such as 1,2, is the raw text.
    /// </summary>
    static object Value(string v)
    {
        if (v.StartsWith("\"")) return v.Trim('"');
        if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
        if (bool.TryParse(v, out bool b)) return b;
        double[] xyz = v.Split(',').Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double c) ? c : double.NaN).ToArray();
        if (xyz.Length == 3 && !xyz.Any(double.IsNaN)) return new Point3d(xyz[0], xyz[1], xyz[2]);
        return v;
    }

    // Splits at spaces outside double quotes.
    static List<string> Words(string line)
    {
        var words = new List<string>();
        bool quoted = false;
        var cur = new System.Text.StringBuilder();
        foreach (char c in line)
        {
            // Each quote character toggles the state and is kept in the word; runs of spaces add
            // no empty words, e.g. p = Pt "Input Name"=2 gives p, =, Pt and "Input Name"=2.
            if (c == '"') quoted = !quoted;
            if (c == ' ' && !quoted) { if (cur.Length > 0) words.Add(cur.ToString()); cur.Clear(); }
            else cur.Append(c);
        }
        if (cur.Length > 0) words.Add(cur.ToString());
        return words;
    }
}
