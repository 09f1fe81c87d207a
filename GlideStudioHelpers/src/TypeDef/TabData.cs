namespace GlideStudio.Helpers.TypeDef
{
    /// <summary>
    /// Tab data of a project tree item
    /// </summary>
    public class TabData
    {
    }
}
