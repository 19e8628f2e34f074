/*
 * Holds the message and the two button captions for a remove confirmation popup. Each one raises
 * change notification through SetField, so bound text updates even when it is set after the popup
 * is created.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Filter;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class RemovePopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _message;
        private string _okButtonText;
        private string _cancelButtonText;

        public string Message
        {
            get => _message;
            set => SetField(ref _message, value);
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set => SetField(ref _okButtonText, value);
        }

        public string CancelButtonText
        {
            get => _cancelButtonText;
            set => SetField(ref _cancelButtonText, value);
        }
    }
}
