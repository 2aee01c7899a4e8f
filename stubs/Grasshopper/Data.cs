// Stand-in for Grasshopper.Kernel.Data (Grasshopper): data trees (GH_Structure) addressed by GH_Path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
  public class GH_Path : IComparable<GH_Path>
  {
    private readonly int[] m_indices;
    public GH_Path() : this(0) { }
    public GH_Path(params int[] indices) { m_indices = (int[])(indices ?? new int[0]).Clone(); }
    public GH_Path(GH_Path other) : this(other.m_indices) { }
    public int Length { get { return m_indices.Length; } }
    public GH_Path AppendElement(int element) { return new GH_Path(m_indices.Concat(new[] { element }).ToArray()); }
    public int CompareTo(GH_Path other)
    {
      for (int i = 0; i < Math.Min(Length, other.Length); i++)
        if (m_indices[i] != other.m_indices[i]) return m_indices[i].CompareTo(other.m_indices[i]);
      return Length.CompareTo(other.Length);
    }
    public override bool Equals(object obj) { GH_Path p = obj as GH_Path; return p != null && CompareTo(p) == 0; }
    public override int GetHashCode() { int h = 17; foreach (int i in m_indices) h = h * 31 + i; return h; }
    public override string ToString() { return "{" + string.Join(";", m_indices) + "}"; }
  }

  public interface IGH_Structure
  {
    int PathCount { get; }
    int DataCount { get; }
    bool IsEmpty { get; }
    IList<GH_Path> Paths { get; }
    IList get_Branch(GH_Path path);
    IEnumerable<IGH_Goo> AllData(bool skipNulls);
    void Clear();
  }

  /// <summary>A data tree: one list of items (a branch) per path, paths kept sorted.</summary>
  public class GH_Structure<T> : IGH_Structure, IEnumerable<T> where T : IGH_Goo
  {
    private readonly SortedList<GH_Path, List<T>> m_data = new SortedList<GH_Path, List<T>>();
    public GH_Structure() { }

    public int PathCount { get { return m_data.Count; } }
    public int DataCount { get { return m_data.Values.Sum(b => b.Count); } }
    public bool IsEmpty { get { return DataCount == 0; } }
    public IList<GH_Path> Paths { get { return m_data.Keys; } }
    public List<T> get_Branch(GH_Path path) { List<T> b; return m_data.TryGetValue(path, out b) ? b : null; }
    IList IGH_Structure.get_Branch(GH_Path path) { return get_Branch(path); }
    public T get_FirstItem(bool skipNulls) { return AllData(skipNulls).Select(x => (T)x).FirstOrDefault(); }

    public List<T> EnsurePath(GH_Path path)
    {
      List<T> b;
      if (!m_data.TryGetValue(path, out b)) { b = new List<T>(); m_data.Add(new GH_Path(path), b); }
      return b;
    }
    public void Append(T data) { Append(data, m_data.Count == 0 ? new GH_Path(0) : m_data.Keys[m_data.Count - 1]); }
    public void Append(T data, GH_Path path) { EnsurePath(path).Add(data); }
    public void AppendRange(IEnumerable<T> data) { AppendRange(data, m_data.Count == 0 ? new GH_Path(0) : m_data.Keys[m_data.Count - 1]); }
    public void AppendRange(IEnumerable<T> data, GH_Path path) { EnsurePath(path).AddRange(data); }
    public void Insert(T data, GH_Path path, int index)
    {
      List<T> b = EnsurePath(path);
      while (b.Count < index) b.Add(default(T));
      if (index < b.Count) b[index] = data; else b.Add(data);
    }
    public IEnumerable<IGH_Goo> AllData(bool skipNulls)
    {
      foreach (List<T> b in m_data.Values)
        foreach (T x in b)
          if (!skipNulls || x != null) yield return x;
    }
    public List<T> FlattenData() { return m_data.Values.SelectMany(b => b).ToList(); }
    public void Flatten() { Flatten(new GH_Path(0)); }
    public void Flatten(GH_Path path)
    {
      List<T> all = FlattenData();
      m_data.Clear();
      EnsurePath(path).AddRange(all);
    }
    public void Graft(bool skipNulls)
    {
      List<KeyValuePair<GH_Path, List<T>>> old = m_data.ToList();
      m_data.Clear();
      foreach (KeyValuePair<GH_Path, List<T>> kv in old)
        for (int i = 0; i < kv.Value.Count; i++)
          if (!skipNulls || kv.Value[i] != null) EnsurePath(kv.Key.AppendElement(i)).Add(kv.Value[i]);
    }
    public void Clear() { m_data.Clear(); }
    public IEnumerator<T> GetEnumerator() { return FlattenData().GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    public override string ToString() { return "Tree (Paths=" + PathCount + ", Data=" + DataCount + ")"; }
  }
}
