/*
 * Shows the full list of one store group under a search header, picks the row template from the
 * type of the bound view model, and scrolls back to the first item on request.
 */
using System.Linq;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Tabs.Retailers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// "See all" list of one store group. The featured, trending (by category) and simple groups
    /// share this tab; the card layout follows the view model bound to it.
    /// </summary>
    [ScreenName("retailers_see_all")]
    public partial class RetailerStoresTab : BaseHeaderedTab
    {
        /// <summary>
        /// Read by position, these settings turn the search bar and autocomplete on and the
        /// category strip and cashback-only results off.
        /// </summary>
        public RetailerStoresTab() : base(new HeaderTabSettings(true, false, false, true, false, AppResources.SearchStores))
        {
            InitializeComponent();

            // With no category strip, the spacer above the first row uses
            // PADDING_WITHOUT_CATEGORIES.
            RetailersCollection.Header = new BoxView
            {
                HeightRequest = PADDING_WITHOUT_CATEGORIES,
                BackgroundColor = Color.Transparent
            };

            RetailersCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };

            RetailersCollection.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void OnBindingContextChanged()
        {
            // Base handling runs first; a binding context of any other type keeps whatever
            // template the collection already has.
            base.OnBindingContextChanged();

            switch (BindingContext)
            {
                case FeaturedRetailersViewModel _:
                    RetailersCollection.ItemTemplate = (DataTemplate)Resources["FeaturedRetailerTemplate"];
                    break;
                case RetailersWithCategoryViewModel _:
                    RetailersCollection.ItemTemplate = (DataTemplate)Resources["TrendingRetailerTemplate"];
                    break;
                case SimpleRetailersViewModel _:
                    RetailersCollection.ItemTemplate = (DataTemplate)Resources["SimpleRetailerTemplate"];
                    break;
            }
        }

        protected override void ScrollContentToTop()
        {
            // ScrollTo needs an item, so a null or empty list is left as it is.
            if (RetailersCollection.ItemsSource?.Cast<object>().Any() == true)
            {
                RetailersCollection.ScrollTo(0, position: ScrollToPosition.Start);
            }
        }
    }
}
