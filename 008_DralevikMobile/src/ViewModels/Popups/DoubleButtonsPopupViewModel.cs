/*
 * Binds a two-button popup that carries only a message plus OK and cancel captions, with no title.
 * Each setter hands its property name to SetField, and all three values start null.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class DoubleButtonsPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _message;
        private string _okButtonText;
        private string _cancelButtonText;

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
