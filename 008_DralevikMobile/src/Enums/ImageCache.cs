namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Image caching choice: none, or save the image locally.
    /// </summary>
    public enum ImageCache
    {
        None,
        LocalSave,
    }
}
