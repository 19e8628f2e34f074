namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Execution context: the main application or a share extension.
    /// </summary>
    public enum RuntimeContext
    {
        Application,
        ShareExtension
    }
}
