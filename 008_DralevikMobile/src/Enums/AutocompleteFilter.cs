namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// The filter picked in the search entry: all retailers or only those with cashback.
    /// </summary>
    public enum AutocompleteFilter
    {
        All,
        Cashback,
    }
}
