/*
 * Stores tab page that passes header settings with a store-search prompt to its base, insets its
 * content, and forwards scroll-view movement to the inherited scroll handler.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("stores")]
    public partial class StoresTab : BaseHeaderedTab
    {
        public StoresTab() : base(new HeaderTabSettings(true, false, false, true , false, AppResources.SearchStores))
        {
            InitializeComponent();

            MainContainer.Padding = new Thickness(0, 54, 0, BottomSpacing);

            MainScrollView.Scrolled += OnPageScrolled;
        }

        protected override void ScrollContentToTop()
        {
            // The animated scroll task is not awaited, so this returns before the scroll finishes.
            MainScrollView.ScrollToAsync(0, 0, true);
        }
    }
}
