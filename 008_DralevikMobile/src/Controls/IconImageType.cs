namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// The icons an IconImage can show.
    /// </summary>
    public enum IconImageType
    {
        Favorite,
        Menu,
        Tooltip
    }
}
