namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Popup display size: default or full screen.
    /// </summary>
    public enum PopupScreenMode
    {
        Default,
        Full
    }
}
