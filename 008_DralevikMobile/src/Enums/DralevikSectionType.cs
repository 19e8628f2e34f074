namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Kinds of home sections, numbered 0 to 11 in declaration order. Reordering them changes their
    /// numeric values.
    /// </summary>
    public enum DralevikSectionType
    {
        Featured,
        RecentlyVisited,
        NewSales,
        LastSavedTags,
        FavouriteTags,
        Cashback,
        TheJournal,
        Trending,
        WeAreLoving,
        NewRetailers,
        Coupons,
        TormeTor
    }
}
