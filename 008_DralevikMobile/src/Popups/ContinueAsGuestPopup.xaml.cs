/*
 * Popup screen tagged continue_as_guest whose result type is PopupResult, passing PopupResult.None
 * to its base constructor.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;


namespace Dralevik.Mobile.Popups
{
    [ScreenName("continue_as_guest")]
    public partial class ContinueAsGuestPopup : BasePopup<PopupResult>
    {
        public ContinueAsGuestPopup() : base(PopupResult.None)
        {
            // Builds the layout declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
