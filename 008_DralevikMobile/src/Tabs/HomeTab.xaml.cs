/*
 * Home screen tab that hands its view model two callbacks and marks the page as scrollable to the
 * top once the user scrolls. Each callback waits half a second, then scrolls the favorite-tags or
 * last-saved collection back to its first item.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("home")]
    public partial class HomeTab : BaseHeaderedTab
    {
        private HomeTabViewModel ViewModel => BindingContext as HomeTabViewModel;

        public HomeTab() : base(new HeaderTabSettings(false, false, false, false, false, null))
        {
            InitializeComponent();

            MainContainer.Margin = new Thickness(0, 0, 0, DeviceExtensions.OnDevice(60d, BottomSpacing));

            MainScrollView.Scrolled += OnMainScrollViewScrolled;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // If BindingContext is null or not a HomeTabViewModel, the callbacks stay unassigned.
            if (ViewModel == null)
                return;

            ViewModel.SilentTagSavedAction = ScrollLastSavedTagsToStart;
            ViewModel.ScrollFavoriteTagsToStartAction = ScrollFavoriteTagsToStart;
        }

        protected override void ScrollContentToTop() => MainScrollView.ScrollToAsync(0, 0, true);

        async void ScrollFavoriteTagsToStart()
        {
            // Waits 500 ms first, then runs the ScrollTo call to index 0 on the main thread.
            await Task.Delay(500);
            await DeviceExtensions.InvokeOnMainThreadAsync(() => FavoriteTagsSection.CollectionView.ScrollTo(0, position: ScrollToPosition.Start));
        }

        async void ScrollLastSavedTagsToStart()
        {
            await Task.Delay(500);
            await DeviceExtensions.InvokeOnMainThreadAsync(() => LastSavedSection.CollectionView.ScrollTo(0, position: ScrollToPosition.Start));
        }

        void OnMainScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            // This is set on every scroll event and is never reset in this class.
            CanScrollContentToTop = true;
        }
    }
}
