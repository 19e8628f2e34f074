namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// How much safe area to apply: none, the top edge only, or all sides.
    /// </summary>
    public enum SaveAreaType
    {
        None,
        JustTop,
        AllSides
    }
}
