using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// Coupons of the favourite stores, then the popular and the newest coupons; the header
    /// searches stores to show their coupons.
    /// </summary>
    [ScreenName("coupons")]
    public partial class CouponsTab : BaseHeaderedTab
    {
        public CouponsTab() : base(new HeaderTabSettings(true, false, false, true, false, AppResources.SearchStores))
        {
            InitializeComponent();

            MainContainer.Padding = new Thickness(0, PADDING_WITHOUT_CATEGORIES, 0, BottomSpacing);

            MainScrollView.Scrolled += OnPageScrolled;
            MainScrollView.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop()
        {
            MainScrollView.ScrollToAsync(0, 0, true);
        }
    }
}
