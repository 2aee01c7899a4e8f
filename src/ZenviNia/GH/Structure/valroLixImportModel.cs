namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Marks the components that import a model.
    /// </summary>
    public interface valroLixImportModel
    {
    }
}
