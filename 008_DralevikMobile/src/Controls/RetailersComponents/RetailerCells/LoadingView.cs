using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.RetailersComponents.RetailerCells
{
    /// <summary>
    /// Covers the search results with a running indicator while the retailers are loading.
    /// </summary>
    public class LoadingView : ContentView
    {
        public LoadingView()
        {
            BackgroundColor = Color.White;

            var indicator = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            indicator.SetDynamicResource(ActivityIndicator.ColorProperty, "DynamicMainBlueColor");

            Content = indicator;
        }
    }
}
