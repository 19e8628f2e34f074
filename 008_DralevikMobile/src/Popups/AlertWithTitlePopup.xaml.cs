/*
 * Declares a popup that yields a PopupResult, registered under a screen name, with its layout
 * loaded from XAML.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("alert_with_title")]
    public partial class AlertWithTitlePopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Starts the base popup with PopupResult.None, null and 10, then builds the XAML-declared
        /// view.
        /// </summary>
        public AlertWithTitlePopup() : base(PopupResult.None, null, 10) => InitializeComponent();
    }
}
