/*
 * Lays out the coupons list of this tab with transparent spacer views as its header and footer, so
 * the first and last coupons clear the header area and the bottom spacing. Any scroll enables the
 * scroll-to-top action, which returns the list to its first coupon.
 */
using System.Linq;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// All coupons in one sort order (popular or newest), or the coupons of one searched store.
    /// </summary>
    [ScreenName("coupons_see_all")]
    public partial class SeeAllCouponsTab : BaseHeaderedTab
    {
        public SeeAllCouponsTab() : base(new HeaderTabSettings(true, false, false, true, false, AppResources.SearchStores))
        {
            InitializeComponent();

            CouponsCollection.Header = new BoxView
            {
                HeightRequest = PADDING_WITHOUT_CATEGORIES,
                BackgroundColor = Color.Transparent
            };

            CouponsCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };

            // Any scroll, even a small one, marks the content as movable, so the scroll-to-top
            // action becomes available from then on.
            CouponsCollection.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop()
        {
            // ScrollTo index 0 needs at least one item, so a null or empty source skips the
            // scroll.
            if (CouponsCollection.ItemsSource?.Cast<object>().Any() == true)
            {
                CouponsCollection.ScrollTo(0, position: ScrollToPosition.Start);
            }
        }
    }
}
