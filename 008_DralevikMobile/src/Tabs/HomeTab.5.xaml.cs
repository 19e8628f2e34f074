/*
 * Builds the item templates for the home tab's retailer cards, one factory per card style. Each
 * template creates a fixed-width card for every item. It binds the card's selection to
 * OpenRetailerCommand on RootTab's binding context and wraps the card in a padded ContentView. The
 * recently visited card also binds a cashback command.
 */
using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("home")]
    public partial class HomeTab : BaseHeaderedTab
    {
        public HomeTab()
        {
        }

        private DataTemplate CreateTrendingRetailerTemplate()
        {
            // The lambda runs once for each item shown, so every item gets its own view and
            // bindings.
            return new DataTemplate(() =>
            {
                var retailerView = new TrendingRetailerView
                {
                    WidthRequest = 295d
                };
                // Source is RootTab so the path reaches the tab's binding context; the card's
                // inherited BindingContext is the list item itself.
                retailerView.SetBinding(TrendingRetailerView.SelectCommandProperty,
                    new Binding("BindingContext.OpenRetailerCommand") { Source = RootTab });

                // Thickness(10, 0) pads only left and right, so a 295-wide card takes 315 units
                // with its gaps.
                return new ContentView
                {
                    Padding = new Thickness(10d, 0d),
                    Content = retailerView
                };
            });
        }

        private DataTemplate CreateSimpleRetailerTemplate()
        {
            return new DataTemplate(() =>
            {
                var retailerView = new SimpleRetailerView
                {
                    WidthRequest = 255d
                };
                retailerView.SetBinding(SimpleRetailerView.SelectCommandProperty,
                    new Binding("BindingContext.OpenRetailerCommand") { Source = RootTab });

                return new ContentView
                {
                    Padding = new Thickness(10d, 0d),
                    Content = retailerView
                };
            });
        }

        /// <summary>
        /// Produces the same card, width and binding as CreateSimpleRetailerTemplate, as a separate
        /// template object.
        /// </summary>
        private DataTemplate CreateSecondSimpleRetailerTemplate()
        {
            return new DataTemplate(() =>
            {
                var retailerView = new SimpleRetailerView
                {
                    WidthRequest = 255d
                };
                retailerView.SetBinding(SimpleRetailerView.SelectCommandProperty,
                    new Binding("BindingContext.OpenRetailerCommand") { Source = RootTab });

                return new ContentView
                {
                    Padding = new Thickness(10d, 0d),
                    Content = retailerView
                };
            });
        }

        private DataTemplate CreateRecentlyVisitedRetailerTemplate()
        {
            return new DataTemplate(() =>
            {
                var retailerView = new RecenltyVisitedRetailerView
                {
                    WidthRequest = 305d,
                    HeightRequest = 80d,
                    VerticalOptions = LayoutOptions.Start
                };
                // Cashback clicks and selection are routed to two separate commands on RootTab's
                // binding context, using the same Source pattern.
                retailerView.SetBinding(BaseRetailerView.CashbackClickedCommandProperty,
                    new Binding("BindingContext.CashbackClickedCommand") { Source = RootTab });
                retailerView.SetBinding(BaseRetailerView.SelectCommandProperty,
                    new Binding("BindingContext.OpenRetailerCommand") { Source = RootTab });

                // Padding is left, top, right, bottom, so each card's slot is 80 + 10 = 90 units
                // tall.
                return new ContentView
                {
                    Padding = new Thickness(10d, 0d, 10d, 10d),
                    Content = retailerView
                };
            });
        }

    }
}
