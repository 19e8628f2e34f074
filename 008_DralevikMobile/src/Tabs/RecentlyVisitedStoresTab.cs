using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// The recently visited stores, listed by NoHeaderStoresTab with its recently visited row.
    /// </summary>
    [ScreenName("recently_visited")]
    public class RecentlyVisitedStoresTab : NoHeaderStoresTab
    {
    }
}
