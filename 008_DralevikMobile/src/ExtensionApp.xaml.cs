/*
 * A reduced Xamarin.Forms application that loads its XAML, sets the same theme mode and navigation
 * bar height as App, and turns off Android Disappearing events on pause. It has no lifecycle
 * overrides and no iOS main-thread setting.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using AppCompatApplication=Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat.Application;

namespace Dralevik.Mobile
{
    public partial class ExtensionApp : Xamarin.Forms.Application
    {
        public ExtensionApp()
        {
            InitializeComponent();
            InitializeResources();

            AppCompatApplication.SendDisappearingEventOnPause(Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
        }

        void InitializeResources()
        {            
            ResourcesHelper.SetKarmaMode();
            Xamarin.Forms.Application.Current.Resources["NavigationBarHeight"] = 60;
        }
    }
}
