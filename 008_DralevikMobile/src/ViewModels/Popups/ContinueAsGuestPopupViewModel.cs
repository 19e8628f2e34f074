/*
 * Plain auto-properties for an animated two-button popup. Unlike the SetField-based popups,
 * setting them runs no extra logic.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class ContinueAsGuestPopupViewModel : BasePopupViewModel<PopupResult>
    {
        public string AnimationSource { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string OkButtonText { get; set; }

        public string CancelButtonText { get; set; }

    }
}
