// Stand-in for the product's string table. The product hides its strings (messages, labels and the
// SPACE GASS file keywords) behind StringTable.GetString(id). Their text is not recovered here: this
// returns a placeholder per id, "{id}", so every caller gets a distinct, stable string and export and
// import of SPACE GASS text agree with each other through the same table. The ids that the code passes
// to string.Format as the format (StructNode.ToString, PathVehicle) get "{0}", so that the formatted
// value is kept where "{id}" would not be a valid format.
internal static class StringTable
{
    static readonly int[] FormatIds = { 29003, 31924 };

    public static string GetString(int id)
    {
        return System.Array.IndexOf(FormatIds, id) >= 0 ? "{0}" : "{" + id + "}";
    }
}
