// Stand-in for Grasshopper's GH_IO serialization (namespace GH_IO.Serialization in assembly Grasshopper here):
// GH_IWriter/GH_IReader over an in-memory chunk tree (GH_Chunk, GH_LooseChunk) so that Write then Read round-trips.
using System;
using System.Collections.Generic;

namespace GH_IO.Serialization
{
  public interface GH_IChunk
  {
    string Name { get; }
    int Index { get; }
    int ItemCount { get; }
    int ChunkCount { get; }
    bool ItemExists(string name);
    bool ItemExists(string name, int index);
    bool ChunkExists(string name);
    bool ChunkExists(string name, int index);
  }

  public interface GH_IWriter : GH_IChunk
  {
    GH_IWriter CreateChunk(string name);
    GH_IWriter CreateChunk(string name, int index);
    bool RemoveItem(string name);
    void SetBoolean(string name, bool value);
    void SetBoolean(string name, int index, bool value);
    void SetInt32(string name, int value);
    void SetInt32(string name, int index, int value);
    void SetDouble(string name, double value);
    void SetDouble(string name, int index, double value);
    void SetString(string name, string value);
    void SetString(string name, int index, string value);
    void SetGuid(string name, Guid value);
    void SetGuid(string name, int index, Guid value);
    void SetByteArray(string name, byte[] value);
    void SetByteArray(string name, int index, byte[] value);
  }

  public interface GH_IReader : GH_IChunk
  {
    GH_IReader FindChunk(string name);
    GH_IReader FindChunk(string name, int index);
    bool GetBoolean(string name);
    bool GetBoolean(string name, int index);
    int GetInt32(string name);
    int GetInt32(string name, int index);
    double GetDouble(string name);
    double GetDouble(string name, int index);
    string GetString(string name);
    string GetString(string name, int index);
    Guid GetGuid(string name);
    Guid GetGuid(string name, int index);
    byte[] GetByteArray(string name);
    byte[] GetByteArray(string name, int index);
    bool TryGetBoolean(string name, ref bool value);
    bool TryGetInt32(string name, ref int value);
    bool TryGetDouble(string name, ref double value);
    bool TryGetString(string name, ref string value);
    bool TryGetGuid(string name, ref Guid value);
  }

  /// <summary>One node of the chunk tree: named items and named child chunks, each keyed by name and index.</summary>
  public class GH_Chunk : GH_IWriter, GH_IReader
  {
    private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();
    private readonly List<GH_Chunk> m_chunks = new List<GH_Chunk>();
    public GH_Chunk(string name) : this(name, -1) { }
    public GH_Chunk(string name, int index) { Name = name; Index = index; }
    public string Name { get; private set; }
    public int Index { get; private set; }
    public int ItemCount { get { return m_items.Count; } }
    public int ChunkCount { get { return m_chunks.Count; } }
    public IList<GH_Chunk> Chunks { get { return m_chunks; } }

    private static string Key(string name, int index) { return index < 0 ? name : name + "\u0001" + index; }
    private void Set(string name, int index, object value) { m_items[Key(name, index)] = value; }
    private T Get<T>(string name, int index)
    {
      object o;
      if (!m_items.TryGetValue(Key(name, index), out o))
        throw new KeyNotFoundException("Item " + name + (index < 0 ? "" : "(" + index + ")") + " does not exist in chunk " + Name);
      return (T)o;
    }
    private bool TryGet<T>(string name, ref T value)
    {
      object o;
      if (!m_items.TryGetValue(name, out o) || !(o is T)) return false;
      value = (T)o;
      return true;
    }

    public bool ItemExists(string name) { return m_items.ContainsKey(Key(name, -1)); }
    public bool ItemExists(string name, int index) { return m_items.ContainsKey(Key(name, index)); }
    public bool ChunkExists(string name) { return FindChunk(name) != null; }
    public bool ChunkExists(string name, int index) { return FindChunk(name, index) != null; }
    public bool RemoveItem(string name) { return m_items.Remove(name); }

    public GH_IWriter CreateChunk(string name) { return CreateChunk(name, -1); }
    public GH_IWriter CreateChunk(string name, int index)
    {
      GH_Chunk c = new GH_Chunk(name, index);
      m_chunks.Add(c);
      return c;
    }
    public GH_IReader FindChunk(string name) { return FindChunk(name, -1); }
    public GH_IReader FindChunk(string name, int index)
    {
      foreach (GH_Chunk c in m_chunks)
        if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) && c.Index == index) return c;
      return null;
    }

    public void SetBoolean(string name, bool value) { Set(name, -1, value); }
    public void SetBoolean(string name, int index, bool value) { Set(name, index, value); }
    public void SetInt32(string name, int value) { Set(name, -1, value); }
    public void SetInt32(string name, int index, int value) { Set(name, index, value); }
    public void SetDouble(string name, double value) { Set(name, -1, value); }
    public void SetDouble(string name, int index, double value) { Set(name, index, value); }
    public void SetString(string name, string value) { Set(name, -1, value); }
    public void SetString(string name, int index, string value) { Set(name, index, value); }
    public void SetGuid(string name, Guid value) { Set(name, -1, value); }
    public void SetGuid(string name, int index, Guid value) { Set(name, index, value); }
    public void SetByteArray(string name, byte[] value) { Set(name, -1, value); }
    public void SetByteArray(string name, int index, byte[] value) { Set(name, index, value); }

    public bool GetBoolean(string name) { return Get<bool>(name, -1); }
    public bool GetBoolean(string name, int index) { return Get<bool>(name, index); }
    public int GetInt32(string name) { return Get<int>(name, -1); }
    public int GetInt32(string name, int index) { return Get<int>(name, index); }
    public double GetDouble(string name) { return Get<double>(name, -1); }
    public double GetDouble(string name, int index) { return Get<double>(name, index); }
    public string GetString(string name) { return Get<string>(name, -1); }
    public string GetString(string name, int index) { return Get<string>(name, index); }
    public Guid GetGuid(string name) { return Get<Guid>(name, -1); }
    public Guid GetGuid(string name, int index) { return Get<Guid>(name, index); }
    public byte[] GetByteArray(string name) { return Get<byte[]>(name, -1); }
    public byte[] GetByteArray(string name, int index) { return Get<byte[]>(name, index); }

    public bool TryGetBoolean(string name, ref bool value) { return TryGet(name, ref value); }
    public bool TryGetInt32(string name, ref int value) { return TryGet(name, ref value); }
    public bool TryGetDouble(string name, ref double value) { return TryGet(name, ref value); }
    public bool TryGetString(string name, ref string value) { return TryGet(name, ref value); }
    public bool TryGetGuid(string name, ref Guid value) { return TryGet(name, ref value); }
  }

  /// <summary>A free-standing root chunk, as Grasshopper uses for archives of a single object.</summary>
  public class GH_LooseChunk : GH_Chunk
  {
    public GH_LooseChunk(string name) : base(name) { }
  }
}
