/*
 * Binds an animated two-button popup. Each setter for the animation source, title, message and the
 * OK and cancel captions passes its property name to SetField. No value is given a default here,
 * so anything a caller leaves unassigned stays null.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class CongratulationConvertPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _animationSource;
        private string _title;
        private string _message;
        private string _okButtonText;
        private string _cancelButtonText;

        public string AnimationSource
        {
            get { return _animationSource; }
            set { SetField(ref _animationSource, value, nameof(AnimationSource)); }
        }

        public string Title
        {
            get { return _title; }
            set { SetField(ref _title, value, nameof(Title)); }
        }

        public string Message
        {
            get { return _message; }
            set { SetField(ref _message, value, nameof(Message)); }
        }

        public string OkButtonText
        {
            get { return _okButtonText; }
            set { SetField(ref _okButtonText, value, nameof(OkButtonText)); }
        }

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set { SetField(ref _cancelButtonText, value, nameof(CancelButtonText)); }
        }
    }
}
