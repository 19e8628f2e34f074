namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Selection states of an item, with Disabled as the default value 0.
    /// </summary>
    public enum SelectableState
    {
        Disabled,
        Selected,
        Unselected
    }
}
