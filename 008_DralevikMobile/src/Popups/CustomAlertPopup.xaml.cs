/*
 * Alert popup tagged "custom_alert" that yields a PopupResult and builds its layout from the
 * paired XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("custom_alert")]
    public partial class CustomAlertPopup : BasePopup<PopupResult>
    {
        public CustomAlertPopup()
            : base(PopupResult.None, null, 10)
        {
            // Creates the XAML-declared controls, so it must run before any of them are used.
            this.InitializeComponent();
        }
    }
}
