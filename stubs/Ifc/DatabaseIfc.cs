// Replacement for the IFC toolkit (namespace ZenviNia.Ifc): the database of IFC entities, written to and
// read from ISO 10303-21 (STEP) text. Each entity is one line #id=IFCNAME(attributes); the attributes are
// the entity's fields in declaration order, base classes first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace ZenviNia.Ifc
{
    public enum ModelView { Ifc2x3NotAssigned = 0, Ifc2x3Coordination = 1, Ifc4NotAssigned = 5, Ifc4DesignTransfer = 6 }

    public class DatabaseIfc : IEnumerable<IfcEntity>
    {
        internal List<IfcEntity> mEntities = new List<IfcEntity>();
        internal ModelView mView = ModelView.Ifc4NotAssigned;
        public double Tolerance = 0.0001;
        public double ToleranceAngleRadians = Math.PI / 1800;
        public IfcProject Context { get; internal set; }
        public IfcProject Project { get { return Context; } }
        public FactoryIfc Factory = new FactoryIfc();
        public class FactoryIfc
        {
            public FactoryOptions Options = new FactoryOptions();
            public class FactoryOptions { public bool GenerateOwnerHistory = true; }
        }
        public DatabaseIfc() { }
        public DatabaseIfc(ModelView view) { mView = view; }
        /// <summary>Reads a STEP file written by WriteFile.</summary>
        public DatabaseIfc(string fileName) { Read(File.ReadAllText(fileName)); }
        internal void Add(IfcEntity e) { e.StepId = mEntities.Count + 1; e.mDatabase = this; mEntities.Add(e); }
        public IEnumerator<IfcEntity> GetEnumerator() { return mEntities.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mEntities.GetEnumerator(); }

        static readonly CultureInfo ci = CultureInfo.InvariantCulture;
        static readonly Dictionary<string, Type> types = typeof(DatabaseIfc).Assembly.GetTypes().Where(t => t.Namespace == "ZenviNia.Ifc" && t.IsClass && !t.IsAbstract && t.DeclaringType == null).ToDictionary(t => t.Name.ToUpperInvariant());
        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            List<Type> chain = new List<Type>();
            for (; t != null && t != typeof(object); t = t.BaseType)
                chain.Insert(0, t);
            return chain.SelectMany(x => x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(f => !f.IsNotSerialized);
        }

        public bool WriteFile(string path)
        {
            string schema = mView < ModelView.Ifc4NotAssigned ? "IFC2X3" : "IFC4";
            StringBuilder sb = new StringBuilder();
            sb.Append("ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION(('ViewDefinition [" + mView + "]'),'2;1');\n");
            sb.Append("FILE_NAME(" + Str(Path.GetFileName(path)) + "," + Str(DateTime.UtcNow.ToString("s", ci)) + ",(''),(''),'ZenviNia','ZenviNia','');\n");
            sb.Append("FILE_SCHEMA(('" + schema + "'));\nENDSEC;\nDATA;\n");
            foreach (IfcEntity e in mEntities)
                sb.Append("#" + e.StepId + "=" + e.GetType().Name.ToUpperInvariant() + "(" + string.Join(",", Fields(e.GetType()).Select(f => Value(f.GetValue(e)))) + ");\n");
            sb.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            File.WriteAllText(path, sb.ToString());
            return true;
        }
        /// <summary>
        /// Only single quotes are doubled here; ISO 10303-21 also requires backslashes and
        /// characters outside its basic alphabet to be encoded (as \\ and \X2\ … \X0\), which this
        /// stub does not do.
        /// </summary>
        static string Str(string s) { return "'" + s.Replace("'", "''") + "'"; }
        internal static string Value(object v)
        {
            if (v == null) return "$";
            if (v is string) return Str((string)v);
            // The Guid is written as its 36-character text; an IFC GlobalId is written in the
            // standard 22-character compressed form instead.
            if (v is Guid) return Str(((Guid)v).ToString());
            if (v is bool) return (bool)v ? ".T." : ".F.";
            if (v is Enum) return "." + v + ".";
            if (v is int) return ((int)v).ToString(ci);
            if (v is double)
            {
                string s = ((double)v).ToString("R", ci);
                return s.Contains(".") ? s : s.Contains("E") ? s.Replace("E", ".E") : s + ".";
            }
            if (v is IfcEntity) return "#" + ((IfcEntity)v).StepId;
            if (v is IList) return "(" + string.Join(",", ((IList)v).Cast<object>().Select(Value)) + ")";
            return v.GetType().Name.ToUpperInvariant() + "(" + string.Join(",", Fields(v.GetType()).Select(f => Value(f.GetValue(v)))) + ")";
        }

        void Read(string text)
        {
            int hdr = text.IndexOf("ViewDefinition [");
            ModelView view;
            if (hdr >= 0 && Enum.TryParse(text.Substring(hdr + 16, text.IndexOf(']', hdr) - hdr - 16), out view))
                mView = view;
            Dictionary<int, List<object>> attributes = new Dictionary<int, List<object>>();
            Dictionary<int, IfcEntity> entities = new Dictionary<int, IfcEntity>();
            int pos = text.IndexOf("DATA;");
            while (pos >= 0 && (pos = text.IndexOf('#', pos)) >= 0)
            {
                int eq = text.IndexOf('=', pos), open = text.IndexOf('(', eq);
                int id = int.Parse(text.Substring(pos + 1, eq - pos - 1).Trim(), ci);
                Type t;
                if (!types.TryGetValue(text.Substring(eq + 1, open - eq - 1).Trim(), out t))
                    throw new InvalidDataException("Unknown IFC entity " + text.Substring(eq + 1, open - eq - 1));
                IfcEntity e = (IfcEntity)FormatterServices.GetUninitializedObject(t);
                pos = open + 1;
                attributes[id] = Parse(text, ref pos);
                e.StepId = id;
                e.mDatabase = this;
                entities[id] = e;
                mEntities.Add(e);
            }
            foreach (KeyValuePair<int, IfcEntity> pair in entities)
                Fill(pair.Value, attributes[pair.Key], entities);
            Context = mEntities.OfType<IfcProject>().FirstOrDefault();
        }
        // Parses the attributes up to the closing bracket: strings (kept with their opening quote),
        // numbers, enums, $, #refs, lists (List<object>) and typed values (KeyValuePair<string, List<object>>).
        static List<object> Parse(string s, ref int pos)
        {
            List<object> result = new List<object>();
            while (pos < s.Length)
            {
                char c = s[pos];
                if (c == ')') { pos++; return result; }
                if (c == ',' || char.IsWhiteSpace(c)) { pos++; continue; }
                if (c == '\'')
                {
                    StringBuilder sb = new StringBuilder("'");
                    for (pos++; pos < s.Length; pos++)
                    {
                        if (s[pos] == '\'' && (pos + 1 >= s.Length || s[pos + 1] != '\'')) break;
                        if (s[pos] == '\'') pos++;
                        sb.Append(s[pos]);
                    }
                    pos++;
                    result.Add(sb.ToString());
                }
                else if (c == '(') { pos++; result.Add(Parse(s, ref pos)); }
                else if (c == '$' || c == '*') { pos++; result.Add(null); }
                else
                {
                    int start = pos;
                    while (pos < s.Length && ",()".IndexOf(s[pos]) < 0) pos++;
                    string token = s.Substring(start, pos - start).Trim();
                    if (pos < s.Length && s[pos] == '(')
                    {
                        pos++;
                        result.Add(new KeyValuePair<string, List<object>>(token, Parse(s, ref pos)));
                    }
                    else
                        result.Add(token);
                }
            }
            return result;
        }
        static void Fill(object target, List<object> values, Dictionary<int, IfcEntity> entities)
        {
            int i = 0;
            foreach (FieldInfo f in Fields(target.GetType()))
                f.SetValue(target, i < values.Count ? Convert(values[i++], f.FieldType, entities) : null);
        }
        static object Convert(object v, Type t, Dictionary<int, IfcEntity> entities)
        {
            if (v == null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            List<object> list = v as List<object>;
            if (list != null)
            {
                Type item = t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                IList l = (IList)Activator.CreateInstance(t.IsGenericType ? t : typeof(List<object>));
                foreach (object o in list)
                    l.Add(Convert(o, item, entities));
                return l;
            }
            if (v is KeyValuePair<string, List<object>>)
            {
                KeyValuePair<string, List<object>> typed = (KeyValuePair<string, List<object>>)v;
                object o = FormatterServices.GetUninitializedObject(types[typed.Key]);
                Fill(o, typed.Value, entities);
                return o;
            }
            string s = (string)v;
            if (s.StartsWith("'")) return t == typeof(Guid) ? (object)Guid.Parse(s.Substring(1)) : s.Substring(1);
            if (s.StartsWith("#")) return entities[int.Parse(s.Substring(1), ci)];
            if (s.StartsWith("."))
            {
                s = s.Trim('.');
                if (t.IsEnum) return Enum.Parse(t, s);
                return s == "T";
            }
            if (t == typeof(int) || (t == typeof(object) && s.IndexOfAny(new char[] { '.', 'E' }) < 0)) return int.Parse(s, ci);
            return double.Parse(s, ci);
        }
    }
}
