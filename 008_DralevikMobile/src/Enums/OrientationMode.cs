namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Screen orientation: portrait or landscape.
    /// </summary>
    public enum OrientationMode
    {
        Portrait,
        Landscape
    }
}
