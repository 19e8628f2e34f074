/*
 * Builds the list item template for the tag-saving bottom sheet, where each option is drawn as a
 * rounded card wrapped in a padded ContentView. Tapping a card sends the option itself to
 * SelectCommand on Root's binding context. Data triggers on the option's IsDefault and IsSelected
 * values restyle the card border, background and label font and color. Colors and fonts come from
 * FindResource, which looks in the page's resources first and then in the application's.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    public partial class EditTagSavingBottomSheet : NativeBottomSheet
    {
        private DataTemplate CreateOptionItemTemplate()
        {
            // This factory runs for every item view the list creates, so the resource lookups and
            // trigger setup below are repeated for each one.
            return new DataTemplate(() =>
            {
                var card = new PancakeView
                {
                    HeightRequest = 40,
                    Padding = new Thickness(10, 0),
                    BackgroundColor = Color.White,
                    BorderColor = (Color)FindResource("UnselectedGrayColor")
                };
                card.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
                card.SetValue(PancakeView.BorderThicknessProperty, 1f);
                card.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(5));
                card.SetValue(PancakeView.HasShadowProperty, false);

                var tap = new TapGestureRecognizer();
                // The item's own BindingContext is the option, so the command is taken from Root's
                // BindingContext instead, and the path is resolved relative to Root.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectCommand", source: Root));
                // The "." path passes the bound option object itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                card.GestureRecognizers.Add(tap);

                // A default option gets a light blue fill and no border.
                var defaultTrigger = new DataTrigger(typeof(PancakeView)) { Binding = new Binding("IsDefault"), Value = "True" };
                defaultTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindResource("KarmaLightBlueColor") });
                defaultTrigger.Setters.Add(new Setter { Property = PancakeView.BorderThicknessProperty, Value = 0f });
                card.Triggers.Add(defaultTrigger);

                // A selected option gets a white fill and a thicker main-blue border.
                var selectedTrigger = new DataTrigger(typeof(PancakeView)) { Binding = new Binding("IsSelected"), Value = "True" };
                selectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderColorProperty, Value = FindResource("KarmaMainBlueColor") });
                selectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
                selectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderThicknessProperty, Value = 1.5f });
                card.Triggers.Add(selectedTrigger);

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                // This 36 by 1 BoxView shares the grid's single cell with the label, so the
                // centered grid is at least 36 units wide even when the text is short.
                grid.Children.Add(new BoxView
                {
                    WidthRequest = 36,
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                });

                var label = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 1,
                    TextColor = (Color)FindResource("KarmaMainBlueColor")
                };
                label.SetBinding(Label.TextProperty, "Text");
                // Selected and unselected items use the regular font in blue or in the primary
                // text color, while a default item uses the semi-bold font in blue.
                AddLabelTrigger(label, "IsSelected", "True", "KarmaRegularFontName", "KarmaMainBlueColor");
                AddLabelTrigger(label, "IsSelected", "False", "KarmaRegularFontName", "KarmaPrimaryTextColor");
                AddLabelTrigger(label, "IsDefault", "True", "KarmaSemiBoldFontName", "KarmaMainBlueColor");
                grid.Children.Add(label);

                card.Content = grid;

                return new ContentView
                {
                    Padding = new Thickness(5),
                    Content = card
                };
            });
        }

        /// <summary>
        /// Adds one data trigger to the label that sets its font family and text color from
        /// resource keys when the bound path equals the given value.
        /// </summary>
        private void AddLabelTrigger(Label label, string path, string value, string fontKey, string colorKey)
        {
            var trigger = new DataTrigger(typeof(Label)) { Binding = new Binding(path), Value = value };
            trigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindResource(fontKey) });
            trigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource(colorKey) });
            label.Triggers.Add(trigger);
        }

        private object FindResource(string key)
        {
            // The page's own dictionary is checked first so that it can override application-wide
            // resources with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // There is no null fallback here, and callers that cast the result to Color need the
            // resource to exist and to hold a Color.
            return Application.Current.Resources[key];
        }
    }
}
