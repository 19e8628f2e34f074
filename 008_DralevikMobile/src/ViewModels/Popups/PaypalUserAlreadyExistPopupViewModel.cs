/*
 * Error popup shown when the chosen payment account is already linked elsewhere. The constructor
 * fills the inherited animation, title, body and button text. A contact-support command opens an
 * email draft with a fixed subject and recipient.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class PaypalUserAlreadyExistPopupViewModel : AnimationPopupViewModel
	{
		private ICommand _contactSupportCommand;

		public ICommand ContactSupportCommand => _contactSupportCommand ?? (_contactSupportCommand = new AsyncCommand(OnContactSupportCommand));

		public PaypalUserAlreadyExistPopupViewModel()
		{
			IsVisibleCloseButton = true;
            AnimationSource = AnimationSourceProvider.BadAnimationSource;
            Title = AppResources.PaypalAlreadyUsedErrorOccurredTitle;
			Text = AppResources.PaypalAlreadyUsedErrorOccurredBody;
			ButtonText = AppResources.TryAnotherPaypalAccount;
			PageName = "error";
		}

		private async Task OnContactSupportCommand()
		{
			try
			{
				var message = new EmailMessage
				{
					Subject = "Paypal account is already associated with a Brightnest account",
					To = new List<string> { "support@brightnest.example" }
				};
				await Email.ComposeAsync(message);
			}
			catch (FeatureNotSupportedException)
			{
                AnalyticsService.Instance.LogEvent("email_form_not_supported");
			}
			catch (System.Exception ex)
			{
				AnalyticsService.TrackException(ex);
			}
		}
	}
}
