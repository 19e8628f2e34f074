/*
 * Edits the billing address of a saved card. The constructor fills the address fields from the
 * card, and saving validates them and sends them to PaymentManager.UpdateBillingAddressAsync with
 * the card's id. A waiting caller receives the updated response through the stored
 * TaskCompletionSource, or null when the user goes back or Release is called.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class EditCreditCardViewModel : BaseAddressViewModel, INavigationResultHandler
    {
        public CardModel ExistingCard { get; private set; }

        TaskCompletionSource<object> _navigationResultCompletionSource;

        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        public ICommand SaveBillingAddressCommand => _saveBillingAddressCommand ?? (_saveBillingAddressCommand = new AsyncCommand(OnSaveBillingAddressCommand));
        private ICommand _saveBillingAddressCommand;

        public EditCreditCardViewModel(CardModel cardModel, bool hasDefaultSetting, bool isDefault)
        {
            CanGoBack = true;
            Title = AppResources.EditBillingAddress;

            HasMarkAsDefaultCheckBox = hasDefaultSetting;
            IsMarkAsDefaultCheckBox = isDefault;

            // With a null card no fields are filled and ExistingCard stays unset.
            if (cardModel != null)
            {
                ExistingCard = cardModel;
                // Both address lines are joined into the single Address field with a space, so "12
                // Main St" and "Apt 4" give "12 Main St Apt 4". A null part concatenates as empty.
                Address.Value = cardModel.Address.AddressLine1 + " " + cardModel.Address.AddressLine2;
                FullName.Value = cardModel.Address.FullName;
                City.Value = cardModel.Address.City;
                State.Value = cardModel.Address.State;
                PostalCode.Value = cardModel.Address.Zip;
            }
        }

        private async Task OnSaveBillingAddressCommand()
        {
            if (ValidateForm())
            {
                // The edited address goes into AddressLine1 only. The phone number is carried over
                // from the existing card, and Country is always US.
                var model = new AddressModel
                {
                    AddressLine1 = Address.Value,
                    City = City.Value,
                    Country = "US",
                    State = State.Value,
                    Zip = PostalCode.Value,
                    FullName = FullName.Value,
                    PhoneNumber = ExistingCard.Address.PhoneNumber
                };

                DialogService.ShowPleaseWaitView();
                var ((errorMessage, _), response) = await PaymentManager.UpdateBillingAddressAsync(ExistingCard.Id, model);
                DialogService.ClosePleaseWaitView();

                if (response != null)
                {
                    // The updated response reaches the waiting caller before the page is popped.
                    _navigationResultCompletionSource?.TrySetResult(response);
                    await NavigationService.PopAsync(animated: true);
                }
                else if (!string.IsNullOrEmpty(errorMessage))
                {
                    // A null response with an empty message shows nothing and leaves the form
                    // open.
                    Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(string.Empty, errorMessage, AppResources.Ok);
                }
            }
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        /// <summary>
        /// The result is set to null only after navigating back. If a save already completed it,
        /// TrySetResult leaves that value in place.
        /// </summary>
        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            _navigationResultCompletionSource?.TrySetResult(null);
        }
    }
}
