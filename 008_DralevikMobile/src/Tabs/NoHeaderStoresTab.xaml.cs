using System.Linq;
using Dralevik.Mobile.TemplateSelectors;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// Full-screen store list without the search header, pushed from a "see all" link. The row
    /// layout follows the item type: TormeTor stores or recently visited stores.
    /// </summary>
    public partial class NoHeaderStoresTab : ScrollableTab
    {
        public NoHeaderStoresTab()
        {
            InitializeComponent();

            RetailersCollection.ItemTemplate = new NoHeaderTabTemplateSelector(
                (DataTemplate)Resources["TormeTorRetailerTemplate"],
                (DataTemplate)Resources["RecentlyVisitedRetailerTemplate"]);

            RetailersCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };

            RetailersCollection.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop()
        {
            // ScrollTo needs an item; an empty list has nothing to scroll.
            if (RetailersCollection.ItemsSource?.Cast<object>().Any() == true)
            {
                RetailersCollection.ScrollTo(0, position: ScrollToPosition.Start);
            }
        }
    }
}
