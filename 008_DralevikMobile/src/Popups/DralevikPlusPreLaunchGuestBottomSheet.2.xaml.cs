/*
 * Bottom-sheet popup yielding a PopupResult, registered under a screen-name attribute; its
 * constructor just builds the XAML layout.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("plus_pre_launch_guest")]
    public partial class DralevikPlusPreLaunchGuestBottomSheet : BasePopup<PopupResult>
    {
        public DralevikPlusPreLaunchGuestBottomSheet()
        {
            // Builds the XAML-declared controls; they are null until this runs.
            InitializeComponent();
        }
    }
}
