/*
 * Rotates a drop-down arrow when the header is tapped or the view model reports its popup closed.
 * Each toggle turns ArrowImage between 0 and -180 degrees over 300 ms, disables the header, and
 * flips the open flag; the header is re-enabled on the main thread once the animation ends.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("clicks_journey")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClicksJourneyPage : BaseContentPage
    {
        const string OPEN_ANIMATION_NAME = "OPEN_ANIMATION_NAME";
        const string CLOSE_ANIMATION_NAME = "CLOSE_ANIMATION_NAME";

        /// <summary>
        /// Flipped as soon as an animation starts, not when it ends.
        /// </summary>
        bool _isOpened = false;

        public ClicksJourneyPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();
        }


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is ClicksJourneyViewModel viewModel)
            {
                // Closing the popup reuses the tap toggle so arrow and flag stay in step.
                viewModel.PopupClosedAction = () => OnTappedDropDown(null, EventArgs.Empty);
            }
        }


        void OnTappedDropDown(object sender, EventArgs e)
        {
            PickerHeader.IsEnabled = false;

            if (!_isOpened)
            {
                var animation = new Animation(delta => ArrowImage.Rotation = -180 * delta, 0D, 1D, Easing.CubicIn);
                animation.Commit(this, OPEN_ANIMATION_NAME, 16, 300, null, CloseOpenAnimationFinished, null);

            }
            else
            {
                // Runs delta from 1 to 0, so rotation returns from -180 to 0.
                var animation = new Animation(delta => ArrowImage.Rotation = -180 * delta, 1D, 0D, Easing.CubicOut);
                animation.Commit(this, CLOSE_ANIMATION_NAME, 16, 300, null, CloseOpenAnimationFinished, null);
            }

            _isOpened = !_isOpened;
        }


        void CloseOpenAnimationFinished(double delta, bool finished)
        {
            // The finished flag is ignored; the header is re-enabled either way.
            Device.BeginInvokeOnMainThread(() =>
            {
                PickerHeader.IsEnabled = true;
            });
        }
    }
}
