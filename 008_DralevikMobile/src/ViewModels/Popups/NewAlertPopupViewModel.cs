/*
 * Alert popup model with a message and a button label, both set through SetField for bound views.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class NewAlertPopupViewModel : BasePopupViewModel<PopupResult>
	{
		private string _message;
		private string _buttonText;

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
