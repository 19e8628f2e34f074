/*
 * Popup screen tagged "enable_notifications", built on BasePopup with PopupResult; its content
 * comes from compiled XAML.
 */
using Lottie.Forms;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("enable_notifications")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnableNotificationsPopup : BasePopup<PopupResult>
    {
        public EnableNotificationsPopup() : base(PopupResult.None, null, 10)
        {
            // Creates the XAML-declared controls, which do not exist until this call runs.
            InitializeComponent();
        }
    }
}
