/*
 * Binds a single-button animated popup. The animation source, title, message and button caption
 * are settable properties whose setters call SetField with their names. None of them has a
 * default, so any value left unassigned stays null.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class CongratulationPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _animationSource;
        private string _title;
        private string _message;
        private string _buttonText;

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

        public string ButtonText
        {
            get { return _buttonText; }
            set { SetField(ref _buttonText, value, nameof(ButtonText)); }
        }
    }
}
