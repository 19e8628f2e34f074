/*
 * Shows the cashback store list under a header with search bar, category strip, cashback-only
 * results and autocomplete, and scrolls the list back to its first item on request.
 */
using System.Linq;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// All cashback stores, filtered by category, with store search limited to cashback stores.
    /// </summary>
    [ScreenName("cashback")]
    public partial class CashbackTab : BaseHeaderedTab
    {
        public CashbackTab() : base(new HeaderTabSettings(true, true, true, true, false, AppResources.SearchStores))
        {
            InitializeComponent();

            // Transparent spacers keep the first row clear of the header and the last row clear of
            // the bottom area; FULL_PADDING goes with the category strip this tab turns on.
            RetailersCollection.Header = new BoxView
            {
                HeightRequest = FULL_PADDING,
                BackgroundColor = Color.Transparent
            };

            RetailersCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };

            // Every scroll sets the flag again; nothing here clears it.
            RetailersCollection.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop()
        {
            // ScrollTo needs an item, so a null or empty list is skipped.
            if (RetailersCollection.ItemsSource?.Cast<object>().Any() == true)
            {
                RetailersCollection.ScrollTo(0, position: ScrollToPosition.Start);
            }
        }
    }
}
