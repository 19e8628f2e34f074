/*
 * Holds the title, text, button caption and animation source for a single-button animated popup.
 * The reported animation width and height are recomputed from AnimationSource by
 * AnimationSizeHelper on every read.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AnimationPopupViewModel : BasePopupViewModel<PopupResult>
    {
        public string AnimationSource { get; set; }

        public override double AnimationWidth => AnimationSizeHelper.GetWidth(AnimationSource);

        public override double AnimationHeight => AnimationSizeHelper.GetHeight(AnimationSource);

        public string Title { get; set; }

        public string Text { get; set; }

        public string ButtonText { get; set; }

        public AnimationPopupViewModel()
        {
            // ButtonText is always null at this point, so it starts as Ok. An object initializer
            // still runs after the constructor and can replace it.
            if (string.IsNullOrEmpty(ButtonText))
            {
                ButtonText = AppResources.Ok;
            }
        }
    }
}
