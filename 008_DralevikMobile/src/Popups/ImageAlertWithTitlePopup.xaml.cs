/*
 * Declares an XAML-compiled popup, tagged with the screen name "image_alert", that returns a
 * PopupResult and takes its layout from its XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    /// <summary>
    /// Image alert with title popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("image_alert")]
    public partial class ImageAlertWithTitlePopup : BasePopup<PopupResult>
    {
        public ImageAlertWithTitlePopup() : base(PopupResult.None, null, 10)
        {
            // Builds the controls declared in the paired XAML, so it must run before they are
            // touched.
            InitializeComponent();
        }
    }
}
