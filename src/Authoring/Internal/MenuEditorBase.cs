namespace TORBENIX.Authoring.Internal
{
    /// <summary>
    /// Base of the menu editor's helpers (FallbackWriter).
    /// </summary>
    internal abstract class MenuEditorBase
    {
    }
}
