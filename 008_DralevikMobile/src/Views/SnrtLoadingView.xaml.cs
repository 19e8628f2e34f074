/*
 * Builds a loading layout from its XAML, optionally taking a resource dictionary first, then fixes
 * its height and sizes the progress bar from the screen width.
 */
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class SnrtLoadingView : StackLayout
    {
        public SnrtLoadingView()
        {
            Initialize();
        }

        public SnrtLoadingView(ResourceDictionary resources)
        {
            // Set before Initialize so the XAML loaded there can find these resources.
            Resources = resources;

            Initialize();
        }

        protected IDeviceInfoService DeviceService => Services.DependencyService.Container.Resolve<IDeviceInfoService>();

        private void Initialize()
        {
            InitializeComponent();

            HeightRequest = 550;

            // Leaves 140 units of the screen width unused, so a 400-wide screen gives a 260-wide
            // bar.
            ProgressBar.WidthRequest = DeviceService.GetScreenSize().Width - 140;
            ProgressBar.HeightRequest = 8;
        }
    }
}
