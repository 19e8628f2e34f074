namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Multiselect actions: activate selection mode, or select an item.
    /// </summary>
    public enum MultiselectActionType
    {
        Activate,
        Select
    }
}
