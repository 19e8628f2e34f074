/*
 * Shows a scrollable empty-state tab that plays an animation when it appears and can scroll its
 * content back to the top with animation.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("items_empty_state")]
    public partial class MyItemsEmptyStateTab : ScrollableTab
    {
        public MyItemsEmptyStateTab()
        {
            InitializeComponent();

            // Only the bottom margin is set, to 60 units; the left, top and right margins stay
            // zero.
            MainContainer.Margin = new Thickness(0, 0, 0, 60);
        }

        public override void OnAppearing()
        {
            EmptyAnimation.PlayAnimation();

            base.OnAppearing();
        }

        protected override void ScrollContentToTop() => MainScrollView.ScrollToAsync(0, 0, true);
    }
}
