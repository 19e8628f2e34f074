/*
 * Code-behind for a bottom sheet registered under the "shipping_service" screen name, with
 * compiled XAML; its constructor only loads the markup.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.Native
{
    [ScreenName("shipping_service")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreInformationPackageTrackingBottomSheet : NativeBottomSheet
    {
        public MoreInformationPackageTrackingBottomSheet()
        {
            InitializeComponent();
        }
    }
}
