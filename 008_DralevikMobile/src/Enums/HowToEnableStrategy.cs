namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Strategies for showing how to enable something, with None as the default value 0.
    /// </summary>
    public enum HowToEnableStrategy
    {
        None,
        Redirect,
        InApp,
        Show
    }
}
