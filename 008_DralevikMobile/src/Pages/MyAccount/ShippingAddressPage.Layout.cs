/*
 * Builds the shipping address page's entire view tree in code and assigns it to Content. A
 * three-column grid centers the scrollable content: on phones the side columns collapse to zero
 * width, and on tablets the middle column gets three fifths of the width. Bindings to HasAddress
 * and IsLoading on the binding context drive visibility, so the address list and the empty-state
 * message exclude each other and both hide while loading, when a loading animation shows instead.
 * Tapping the add panel runs the bound AddAddressCommand.
 */
using System;
using System.Linq;
using Lottie.Forms;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.MyAccount
{
    public partial class ShippingAddressPage : BaseContentPage
    {
        private void BuildContent()
        {
            // On any idiom other than phone or tablet, every column falls back to one star, which
            // gives three equal columns.
            GridLength ByIdiom(GridLength phone, GridLength tablet)
            {
                switch (Device.Idiom)
                {
                    case TargetIdiom.Phone:
                        return phone;
                    case TargetIdiom.Tablet:
                        return tablet;
                    default:
                        return GridLength.Star;
                }
            }

            // Runs TranslateExtension directly in code so strings come from the same lookup XAML
            // would use, passing null as the service provider.
            string Translate(string key)
            {
                return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
            }

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // The first row's height is read from the NavigationBarHeight application resource and
            // converted to a double, so that resource must hold a numeric value.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(Convert.ToDouble(Application.Current.Resources["NavigationBarHeight"])) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // Example: on a tablet the widths are 1*, 3*, 1*, so the content column gets 3/5 of
            // the width; on a phone they are 0, 1*, 0 and the content fills the screen.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ByIdiom(new GridLength(0), GridLength.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ByIdiom(GridLength.Star, new GridLength(3, GridUnitType.Star)) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ByIdiom(new GridLength(0), GridLength.Star) });

            var navigationBar = new NavigationBar();
            Grid.SetRow(navigationBar, 0);
            Grid.SetColumn(navigationBar, 0);
            // Spanning all three columns keeps the navigation bar full-width even when the side
            // columns take space on tablets.
            Grid.SetColumnSpan(navigationBar, 3);
            grid.Children.Add(navigationBar);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 1);

            var content = new StackLayout
            {
                Padding = new Thickness(20, 10, 20, 0),
                Spacing = 0
            };

            var addressList = new StackLayout { Spacing = 10 };
            addressList.SetBinding(VisualElement.IsVisibleProperty, "HasAddress");
            addressList.SetBinding(BindableLayout.ItemsSourceProperty, "Addresses");
            // These triggers layer the loading state over the HasAddress binding: while IsLoading
            // is true the list is forced hidden, and once it is false the setter restores the
            // HasAddress binding.
            addressList.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsLoading"),
                Value = "True",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            addressList.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsLoading"),
                Value = "False",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = new Binding("HasAddress") } }
            });
            // Each item in Addresses is rendered with the template returned by
            // CreateShippingAddressTemplate.
            BindableLayout.SetItemTemplate(addressList, CreateShippingAddressTemplate());
            content.Children.Add(addressList);

            var emptyState = new StackLayout { Spacing = 20 };
            // This mirrors the list through the BooleanInverter resource: with HasAddress false
            // and IsLoading false the empty state shows and the list hides; with HasAddress true
            // the reverse holds.
            emptyState.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasAddress", converter: (IValueConverter)Application.Current.Resources["BooleanInverter"]));
            emptyState.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsLoading"),
                Value = "True",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            emptyState.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsLoading"),
                Value = "False",
                Setters =
                {
                    new Setter
                    {
                        Property = VisualElement.IsVisibleProperty,
                        Value = new Binding("HasAddress", converter: (IValueConverter)Application.Current.Resources["BooleanInverter"])
                    }
                }
            });
            emptyState.Children.Add(new Image
            {
                WidthRequest = 60,
                HeightRequest = 60,
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Source = "ic_sold_out"
            });
            emptyState.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = (Style)Application.Current.Resources["SemiBoldPrimaryTextColorLabelStyle"],
                Text = Translate("NoShippingAddressYet")
            });
            content.Children.Add(emptyState);

            var addAddressPanel = new PancakeView
            {
                Margin = new Thickness(0, 15, 0, 0),
                VerticalOptions = LayoutOptions.Start,
                Style = (Style)Application.Current.Resources["EntryPancakeAddDataStyle"]
            };
            // The add panel does not depend on HasAddress, so it appears below either the list or
            // the empty state and hides only while loading.
            addAddressPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", converter: (IValueConverter)Application.Current.Resources["BooleanInverter"]));

            var addAddressButton = new StackLayout
            {
                Padding = new Thickness(15),
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 13
            };
            // The recognizer sits on the inner horizontally centered row, not on the PancakeView,
            // so only the padded icon-and-label area responds to taps.
            var addAddressTap = new TapGestureRecognizer();
            addAddressTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddAddressCommand");
            addAddressButton.GestureRecognizers.Add(addAddressTap);
            addAddressButton.Children.Add(new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                Source = "add_plus_icon"
            });
            addAddressButton.Children.Add(new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Style = (Style)Application.Current.Resources["SemiBoldMainBlueTextColorLabelStyle"],
                Text = Translate("AddShippingAddress")
            });
            addAddressPanel.Content = addAddressButton;
            content.Children.Add(addAddressPanel);

            scrollView.Content = content;
            grid.Children.Add(scrollView);

            // The animation occupies the same cell as the scroll view and is added after it, so it
            // draws on top of the content, centered in that cell.
            var loadingIndicator = new AnimationView
            {
                WidthRequest = 50,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(loadingIndicator, 1);
            Grid.SetColumn(loadingIndicator, 1);
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetValue(AnimationView.AnimationProperty, AnimationSourceProvider.LoadingIndicatorAnimationSource);
            // Reverse repeat mode plays the animation forward and then backward, and a speed of
            // 1.7 runs it faster than its normal rate.
            loadingIndicator.SetValue(AnimationView.RepeatModeProperty, RepeatMode.Reverse);
            loadingIndicator.SetValue(AnimationView.SpeedProperty, 1.7f);
            grid.Children.Add(loadingIndicator);

            // Content is assigned only after the tree is fully built, so the page receives the
            // finished layout in a single step.
            Content = grid;
        }
    }
}
