/*
 * Holds the title, message and button text of a get-started popup whose result is a PopupResult.
 * Each setter goes through SetField, so changes made after binding reach the view.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class GetStartedPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _title;
        private string _message;
        private string _buttonText;

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }

        public string Message
        {
            get => _message;
            set => SetField(ref _message, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetField(ref _buttonText, value);
        }
    }
}
