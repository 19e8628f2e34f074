/*
 * Billing-address form for an existing card that prefills its fields from the card and saves
 * changes through the payment manager. The caller hands in a completion source with
 * SetCompletionSource and waits on it: a successful save completes it with the updated card, while
 * going back or Release completes it with null. Because every path uses TrySetResult, whichever
 * outcome comes first is final.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class EditPaymentDetailsViewModel : BaseAddressViewModel, INavigationResultHandler
    {
        #region Fields

        private TaskCompletionSource<object> _navigationResultCompletionSource;
        private ICommand _saveCommand;

        #endregion

        #region Dependencies

        private PaymentManager PaymentManager => Dralevik.Mobile.Services.DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        public CardModel ExistingCard { get; private set; }

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new AsyncCommand(OnSaveCommand));

        #endregion

        /// <summary>
        /// Save reads ExistingCard.Id, so saving needs a card passed here; the prefill runs only
        /// when it is non-null.
        /// </summary>
        public EditPaymentDetailsViewModel(CardModel cardModel, bool hasDefaultSetting, bool isDefault)
        {
            CanGoBack = true;
            Title = AppResources.EditCreditCard;
            HasMarkAsDefaultCheckBox = hasDefaultSetting;
            IsMarkAsDefaultCheckBox = isDefault;

            HasAutocomplete = true;
            // The checkbox command only logs a click; the checkbox state itself is read when
            // saving.
            MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"));

            //Editing
            if (cardModel != null)
            {
                ExistingCard = cardModel;
                Address.Value = cardModel.Address.AddressLine1;
                ApartmentOrSuite = cardModel.Address.AddressLine2;
                FullName.Value = cardModel.Address.FullName;
                City.Value = cardModel.Address.City;
                State.Value = cardModel.Address.State;
                PostalCode.Value = cardModel.Address.Zip;
            }
        }

        #region Commands

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            // Completes the waiting caller with null unless a result has already been set.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            // Runs after the base back navigation, so the caller resumes with null once the page
            // is leaving.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_card_billing");
            if (ValidateForm())
            {
                // Always sent as a US address, and with no phone number, unlike the shipping form.
                var address = new AddressModel
                {
                    AddressLine1 = Address.Value,
                    AddressLine2 = ApartmentOrSuite,
                    City = City.Value,
                    Country = "US",
                    State = State.Value,
                    Zip = PostalCode.Value,
                    FullName = FullName.Value
                };

                DialogService.ShowPleaseWaitView(false);
                var result = await PaymentManager.UpdateBillingAddressAsync(ExistingCard.Id, address);
                // The overlay closes before the result is checked, so an error alert is not hidden
                // behind it.
                DialogService.ClosePleaseWaitView();
                // Item2 holds the updated card on success and Item1.Item1 an error text; if both
                // are empty, nothing is shown and the page stays open.
                if (result.Item2 != null)
                {
                    TrackClickEvent("save_card_billing_successful");
                    if (IsMarkAsDefaultCheckBox)
                    {
                        // The new default is saved under the Id the server returned, not the Id of
                        // the old card.
                        SharedPreferences.DefaultCardId = result.Item2.Id;
                    }

                    // Set before PopAsync, so a back action or Release that follows cannot replace
                    // the card with null.
                    _navigationResultCompletionSource?.TrySetResult(result.Item2);
                    await NavigationService.PopAsync();
                }
                else if (!string.IsNullOrEmpty(result.Item1.Item1))
                {
                    Application.Current?.MainPage?.DisplayAlert(string.Empty, result.Item1.Item1, AppResources.Ok);
                }
            }
        }

        #endregion
    }
}
