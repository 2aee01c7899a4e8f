// Stand-in for Grasshopper's GH_IO serialization (namespace GH_IO.Serialization in assembly Grasshopper here):
// the GH_IWriter/GH_IReader members that the Write/Read overrides call.
using System;

namespace GH_IO.Serialization
{
  public interface GH_IWriter
  {
    GH_IWriter CreateChunk(string name);
    void SetBoolean(string name, bool value);
    void SetString(string name, string value);
    void SetGuid(string name, Guid value);
  }

  public interface GH_IReader
  {
    GH_IReader FindChunk(string name);
    string GetString(string name);
    bool TryGetBoolean(string name, ref bool value);
    bool TryGetString(string name, ref string value);
    bool TryGetGuid(string name, ref Guid value);
  }
}
