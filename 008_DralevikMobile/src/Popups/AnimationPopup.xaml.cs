/*
 * Shows a popup that plays a Lottie animation back and forth while on screen, passing
 * PopupResult.None to the base popup, and changes the view's repeat settings when the popup is
 * hidden.
 */
using System.CodeDom.Compiler;
using Lottie.Forms;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("animation")]
    public partial class AnimationPopup : BasePopup<PopupResult>
    {
        public AnimationPopup() : base(PopupResult.None)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Reverse mode makes each repeat play backward and then forward again instead of
            // jumping back to the first frame.
            MainAnimationView.RepeatMode = RepeatMode.Reverse;
            MainAnimationView.PlayAnimation();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MainAnimationView.RepeatMode = RepeatMode.Restart;
            MainAnimationView.RepeatCount = 1;
        }
    }
}
