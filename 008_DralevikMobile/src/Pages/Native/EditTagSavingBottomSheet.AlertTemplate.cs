/*
 * Builds the item template for the "notify when" choices in this bottom sheet. Each item is a
 * padded, rounded, bordered box with a centered one-line label bound to the item's Text. Tapping a
 * box sends that item to the page's SelectNotifyWhenCommand. Data triggers on the item's
 * IsSelected change the border and label styling. Colors and fonts come from FindStaticResource,
 * which looks in page resources before application resources.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    public partial class EditTagSavingBottomSheet : NativeBottomSheet
    {
        /// <summary>
        /// The template calls CreateNotifyWhenOption once for each item it renders, so every item
        /// gets its own view tree and triggers.
        /// </summary>
        private DataTemplate NotifyWhenOptionTemplate => new DataTemplate(CreateNotifyWhenOption);

        private object CreateNotifyWhenOption()
        {
            var container = new ContentView();
            container.Padding = new Thickness(5);

            var option = new PancakeView();
            option.HeightRequest = 40;
            option.Padding = new Thickness(10, 0);
            option.BackgroundColor = Color.White;
            // A null result here cannot be cast to Color, so this key must be defined in page or
            // application resources.
            option.BorderColor = (Color)FindStaticResource("UnselectedGrayColor");
            option.SetValue(PancakeView.BorderThicknessProperty, 1f);
            option.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(5));
            option.SetValue(PancakeView.HasShadowProperty, false);

            var tap = new TapGestureRecognizer();
            // The binding source is Root, so the command comes from the sheet's own BindingContext
            // rather than from the item, whose context has no such command.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectNotifyWhenCommand", source: Root));
            // The "." path passes the whole bound item as the parameter, so the command receives
            // the tapped option itself.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            option.GestureRecognizers.Add(tap);

            // While the item's IsSelected matches, these setters override the base values; when it
            // stops matching, the white background, gray border and thickness of 1 come back.
            var optionSelectedTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("IsSelected"),
                Value = "True"
            };
            optionSelectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderColorProperty, Value = FindStaticResource("KarmaMainBlueColor") });
            optionSelectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            optionSelectedTrigger.Setters.Add(new Setter { Property = PancakeView.BorderThicknessProperty, Value = 1.5f });
            option.Triggers.Add(optionSelectedTrigger);

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            // The line shares the grid cell with the label added after it, so both are centered on
            // top of each other.
            var line = new BoxView
            {
                WidthRequest = 36,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            grid.Children.Add(line);

            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            label.SetBinding(Label.TextProperty, new Binding("Text"));
            // This base blue shows only while neither IsSelected trigger matches, because each
            // trigger sets its own text color.
            label.TextColor = (Color)FindStaticResource("KarmaMainBlueColor");

            var labelSelectedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsSelected"),
                Value = "True"
            };
            labelSelectedTrigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("KarmaRegularFontName") });
            labelSelectedTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("KarmaMainBlueColor") });
            label.Triggers.Add(labelSelectedTrigger);

            // Paired with the trigger above, this makes an unselected item show the primary text
            // color instead of blue.
            var labelUnselectedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsSelected"),
                Value = "False"
            };
            labelUnselectedTrigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("KarmaRegularFontName") });
            labelUnselectedTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("KarmaPrimaryTextColor") });
            label.Triggers.Add(labelUnselectedTrigger);

            grid.Children.Add(label);

            option.Content = grid;
            container.Content = option;

            return container;
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page-level key takes precedence over an
            // application key with the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value))
                return value;

            // Null means neither dictionary has the key. Callers that cast the result to Color
            // need the key to exist.
            return null;
        }
    }
}
