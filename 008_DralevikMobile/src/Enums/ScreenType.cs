namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Whether content is shown as a full screen or as a popup.
    /// </summary>
    public enum ScreenType
    {
        Screen,
        Popup
    }
}
