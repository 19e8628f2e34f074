/*
 * Builds the home tab's code-behind around a scrolling layout beneath a header. Setting a
 * HomeTabViewModel as binding context starts its initial content load in the background, while
 * appearing and disappearing start and stop the view model's time view. Size changes of the header
 * and scroll viewer recompute margins, the layout container's height and a gradient effect. The
 * template factories wrap item views in padding and bind retailer commands to the root tab's view
 * model.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("home")]
    public partial class HomeTab : BaseHeaderedTab
    {
        public HomeTab()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent because the named elements exist
            // only from then on.
            HeaderContainer.SizeChanged += HeaderContainer_SizeChanged;
            ScrollViewer.SizeChanged += ScrollViewer_SizeChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Start content loading (do not await, let it do stuff in the background)
            if (BindingContext is HomeTabViewModel viewModel)
            {
                // StartNew moves the load off the calling thread, and ConfigureAwait(false) keeps
                // its continuation from being posted back to the UI context.
                Task.Factory.StartNew(async () =>
                {
                    await viewModel.StartInitialContentLoad().ConfigureAwait(false);
                });
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The time view is started only when the selected item is a CashbackRetailer, and
            // Device.BeginInvokeOnMainThread is passed in as the way to run work on the main
            // thread.
            if (BindingContext is HomeTabViewModel vm && LayoutContainer.SelectedItem is CashbackRetailer)
            {
                vm.CurrentTimeView.OnTimeViewAppearing(Device.BeginInvokeOnMainThread);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (BindingContext is HomeTabViewModel vm)
            {
                // Stopping does not check the selected item, unlike starting, so a time view
                // started under an earlier selection is still stopped.
                vm.CurrentTimeView.OnTimeViewDisappearing();
            }
        }

        private void ScrollViewer_SizeChanged(object sender, EventArgs e)
        {
            // Clearing first keeps repeated size changes from stacking several gradient effects.
            ScrollViewer.Effects.Clear();

            // The layout gets 40% of the height left after 60 units, so a 560-high scroll viewer
            // gives (560 - 60) * 0.4 = 200.
            LayoutContainer.HeightRequest = (ScrollViewer.Height - 60) * 0.4;

            // The effect is re-added only once the scroll viewer has a positive height.
            if (ScrollViewer.Height > 0)
            {
                ScrollViewer.Effects.Add(Effect.Resolve("Dralevik.ScrollGradientEffect"));
            }
        }

        private void HeaderContainer_SizeChanged(object sender, EventArgs e)
        {
            // The refresh view starts below the header, and MarginPusher gets the same amount
            // negated, so a 120-high header gives a top margin of 120 and a height request of
            // -120.
            RefreshView.Margin = new Thickness(0, HeaderContainer.Height, 0, 0);
            MarginPusher.HeightRequest = -HeaderContainer.Height;
        }

        /// <summary>
        /// The tag, coupon and text advertisement templates use the same 10, 10, 10, 25 padding and
        /// differ only in content view and width.
        /// </summary>
        private DataTemplate CreateTagTemplate()
        {
            return new DataTemplate(() => new ContentView
            {
                Padding = new Thickness(10, 10, 10, 25),
                Content = new TagViewHorizontal { WidthRequest = 275 }
            });
        }

        private DataTemplate CreateCouponTemplate()
        {
            return new DataTemplate(() => new ContentView
            {
                Padding = new Thickness(10, 10, 10, 25),
                Content = new CouponView { WidthRequest = 280 }
            });
        }

        private DataTemplate CreateTextAdvertisementTemplate()
        {
            return new DataTemplate(() => new ContentView
            {
                Padding = new Thickness(10, 10, 10, 25),
                Content = new TextAdvertisementView { WidthRequest = 280 }
            });
        }

        private DataTemplate CreateCashbackRetailerTemplate()
        {
            // Each created item gets a fresh view, and the bindings take RootTab as their source
            // to reach the tab's view model commands rather than the item's own binding context.
            return new DataTemplate(() =>
            {
                var retailerView = new CashbackRetailerView { WidthRequest = 255 };
                retailerView.SetBinding(CashbackRetailerView.CashbackClickedCommandProperty, new Binding("BindingContext.CashbackClickedCommand", source: RootTab));
                retailerView.SetBinding(CashbackRetailerView.SelectCommandProperty, new Binding("BindingContext.OpenRetailerCommand", source: RootTab));

                // Unlike the other templates, this one has no top or bottom padding.
                return new ContentView
                {
                    Padding = new Thickness(10, 0),
                    Content = retailerView
                };
            });
        }

        /// <summary>
        /// Same wiring as the cashback retailer template, but with a narrower view and 25 units of
        /// bottom padding.
        /// </summary>
        private DataTemplate CreateFeaturedRetailerTemplate()
        {
            return new DataTemplate(() =>
            {
                var retailerView = new FeaturedRetailerView { WidthRequest = 210 };
                retailerView.SetBinding(FeaturedRetailerView.CashbackClickedCommandProperty, new Binding("BindingContext.CashbackClickedCommand", source: RootTab));
                retailerView.SetBinding(FeaturedRetailerView.SelectCommandProperty, new Binding("BindingContext.OpenRetailerCommand", source: RootTab));

                return new ContentView
                {
                    Padding = new Thickness(10, 0, 10, 25),
                    Content = retailerView
                };
            });
        }
    }
}
