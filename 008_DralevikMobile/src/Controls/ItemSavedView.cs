using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Card of the item-saved popup: a check mark and, when the item can be added to a list, a
    /// button bound to the popup's AddToListCommand.
    /// </summary>
    public class ItemSavedView : ContentView
    {
        /// <summary>
        /// The add-to-list button; the popup shows its tooltip next to it while it is visible.
        /// </summary>
        public View ListButton { get; }

        public ItemSavedView()
        {
            var checkmark = new Image
            {
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalOptions = LayoutOptions.Center,
                Source = "checkmark"
            };

            var listButton = new Button
            {
                FontSize = 14,
                Padding = new Thickness(10, 0),
                HeightRequest = 36,
                CornerRadius = 5,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                Text = AppResources.SaveToList
            };
            listButton.SetDynamicResource(Button.TextColorProperty, "DynamicMainBlueColor");
            listButton.SetBinding(Button.CommandProperty, "AddToListCommand");
            listButton.SetBinding(IsVisibleProperty, "IsAddToListEnabled");
            ListButton = listButton;

            Content = new PancakeView
            {
                Padding = new Thickness(20, 10),
                CornerRadius = 10,
                HasShadow = true,
                ShadowOpacity = 0.15f,
                ShadowCornerRadius = 10,
                BackgroundColor = Color.White,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 15,
                    Children = { checkmark, listButton }
                }
            };
        }
    }
}
