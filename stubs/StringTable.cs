// Stand-in for the product's string table. The product hides its strings (messages, labels and the
// SPACE GASS file keywords) behind StringTable.GetString(id). Their text is not recovered here: this
// returns a placeholder per id, "{id}", so every caller gets a distinct, stable string and export and
// import of SPACE GASS text agree with each other through the same table.
internal static class StringTable
{
    public static string GetString(int id)
    {
        return "{" + id + "}";
    }
}
