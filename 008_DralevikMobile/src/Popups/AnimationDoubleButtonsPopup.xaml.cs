/*
 * Popup page returning a PopupResult, tagged with the screen name "animation_double_buttons", with
 * its layout defined in XAML.
 */
namespace Dralevik.Mobile.Popups {
    using Dralevik.Mobile.Attributes;
    using Dralevik.Mobile.Enums;
    using Dralevik.Mobile.Popups.Base;
    using Xamarin.Forms;
    
    
    [ScreenNameAttribute("animation_double_buttons")]
    public partial class AnimationDoubleButtonsPopup : BasePopup<PopupResult> {
        
        public AnimationDoubleButtonsPopup() : 
                base(PopupResult.None, null, 10) {
            // Builds the XAML-defined controls, so they exist only after this call.
            this.InitializeComponent();
        }
    }
}
