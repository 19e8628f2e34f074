namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// Which header parts a BaseHeaderedTab builds. The arguments are read by position: search bar,
    /// category strip, cashback-only results, retailer autocomplete, a flag no header part reads,
    /// and the placeholder of the search entry; the parameter names are kept as callers pass them.
    /// </summary>
    public class HeaderTabSettings
    {
        public bool IsSearchVisible { get; }

        public bool IsCategoriesVisible { get; }

        public bool IsCashbackRetailers { get; }

        public bool IsAutocompleteEnabled { get; }

        public string SearchEntryPlaceholder { get; }

        public HeaderTabSettings(bool isSortingVisible,
                                 bool isSearchVisible,
                                 bool isSearchOpened,
                                 bool isSelectVisible,
                                 bool isSelectAllScreen,
                                 string searchPlaceholder)
        {
            IsSearchVisible = isSortingVisible;
            IsCategoriesVisible = isSearchVisible;
            IsCashbackRetailers = isSearchOpened;
            IsAutocompleteEnabled = isSelectVisible;
            SearchEntryPlaceholder = searchPlaceholder;
        }
    }
}
