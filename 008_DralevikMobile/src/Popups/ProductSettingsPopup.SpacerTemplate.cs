/*
 * Builds a data template whose items are empty box views requesting 15 units of width, serving
 * only as spacing.
 */
using Lottie.Forms;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductSettingsPopup : BasePopup<PopupResult>
    {
        private static DataTemplate CreateSpacerTemplate()
        {
            // The factory runs each time the template is inflated, so every item gets its own
            // BoxView.
            return new DataTemplate( () => new BoxView { WidthRequest = 15d } );
        }
    }
}
