/*
 * Declares a bottom-anchored popup whose result type is PopupResult, starting from Close.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("remind_me_notifications")]
    public partial class RemindMeNotificationsPopup : BasePopup<PopupResult>
    {
        public RemindMeNotificationsPopup()
            : base(PopupResult.Close, new BottomPopupStrategy(280, 0), 10)
        {
            // Builds the XAML-defined content of this partial class; named elements stay null
            // until it runs.
            InitializeComponent();
        }
    }
}
