/*
 * Fills a billing form from the given card, then saves the edited address through PaymentManager
 * and reports the outcome through a task source. When pushed with PushViewWithResultAsync, the
 * navigation service calls SetCompletionSource before the view is shown. Each completion uses
 * TrySetResult, so only the first one counts. After a successful save the result is (true, card),
 * and the later Release on pop cannot overwrite it.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.ViewModels.TormeTor;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Edits the billing address of a saved card; hands back (true, updated card) after a save and
    /// (false, null) on back.
    /// </summary>
    public class EditPaymentDetailsViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private readonly CardModel _card;
        private ICommand _saveCommand;
        /// <summary>
        /// Stays null when the view is pushed without a result; every completion is
        /// null-conditional, so such a push still works.
        /// </summary>
        private TaskCompletionSource<object> _completionSource;

        public BaseBillingAddressViewModel BaseCreditCardContext { get; }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        public EditPaymentDetailsViewModel(IExtensionNavigationService navigationService, CardModel card) : base(navigationService)
        {
            PageName = "kp_edit_creditcard";
            _card = card;

            // The checkbox starts ticked only when this card is the saved default card.
            BaseCreditCardContext = new BaseBillingAddressViewModel
            {
                HasAutocomplete = true,
                IsMarkAsDefaultCheckBox = SharedPreferences.DefaultCardId == card.Id,
                MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"))
            };

            // A card with no address leaves every field null.
            BaseCreditCardContext.FullName.Value = card.Address?.FullName;
            BaseCreditCardContext.Address.Value = card.Address?.AddressLine1;
            BaseCreditCardContext.ApartmentOrSuite = card.Address?.AddressLine2;
            BaseCreditCardContext.City.Value = card.Address?.City;
            BaseCreditCardContext.State.Value = card.Address?.State;
            BaseCreditCardContext.PostalCode.Value = card.Address?.Zip;
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            // The navigation service calls this when the view leaves its stack, whether by pop,
            // replace or closing the sheet.
            _completionSource?.TrySetResult((false, (CardModel)null));
        }

        public override void OnBackButtonPressed()
        {
            _completionSource?.TrySetResult((false, (CardModel)null));
            base.OnBackButtonPressed();
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_card_billing");
            // The IsLoading check stops a second tap from starting another update while one is
            // running.
            if (IsLoading || !BaseCreditCardContext.ValidateForm())
            {
                return;
            }

            // The country is always "US". The phone number is not edited here, so it is kept from
            // the card's old address.
            var address = new AddressModel
            {
                AddressLine1 = BaseCreditCardContext.Address.Value,
                AddressLine2 = BaseCreditCardContext.ApartmentOrSuite,
                City = BaseCreditCardContext.City.Value,
                Country = "US",
                State = BaseCreditCardContext.State.Value,
                Zip = BaseCreditCardContext.PostalCode.Value,
                FullName = BaseCreditCardContext.FullName.Value,
                PhoneNumber = _card.Address?.PhoneNumber
            };

            IsLoading = true;
            var ((errorMessage, _), card) = await PaymentManager.UpdateBillingAddressAsync(_card.Id, address);
            IsLoading = false;

            // A null card means the update failed; an empty error message falls back to the
            // generic text.
            if (card == null)
            {
                await DialogPresenter.ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? Resources.AppResources.SomethingWentWrong : errorMessage);
                return;
            }

            TrackClickEvent("save_card_billing_successful");
            if (BaseCreditCardContext.IsMarkAsDefaultCheckBox)
            {
                SharedPreferences.DefaultCardId = card.Id;
            }

            // The cache is refreshed before the result is set, so the caller reads fresh data.
            // Popping afterwards releases this view, but the result is already set.
            await UpdatePaymentInfoCacheAsync();
            _completionSource?.TrySetResult((true, card));
            await NavigationService.PopViewAsync();
        }
    }
}
