/*
 * Defines a popup tagged with the screen name "congratulation" that returns a PopupResult and adds
 * nothing beyond its base setup and XAML layout.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("congratulation")]
    public partial class CongratulationPopup : BasePopup<PopupResult>
    {
        #region ctor
        public CongratulationPopup() : base(PopupResult.None, null, 10)
        {
            // Builds the controls declared in the matching XAML, so named elements stay unusable
            // until this runs.
            InitializeComponent();
        }
        #endregion
    }
}
