/*
 * Builds a loading indicator card from its XAML, then chooses a transparent or white background
 * depending on the platform.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomActivityIndicator : PancakeView
    {
        public CustomActivityIndicator()
        {
            InitializeComponent();

            BackgroundColor = DeviceExtensions.OnPlatform<Color>(Color.Transparent, Color.White);

            // The shadow and elevation reset is given for the first platform branch only; the
            // second branch is null.
            DeviceExtensions.OnPlatform(() =>
            {
                HasShadow = false;
                Elevation = 0;
            }, null);
        }
    }
}
