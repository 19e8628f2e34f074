/*
 * Collects a new card and its billing address, validates the form, and sends both to
 * PaymentManager.AddCardAsync behind a please-wait view. The page that opens it passes a
 * TaskCompletionSource through SetCompletionSource and awaits it. A successful save completes it
 * with the returned card and pops the page. Back or Release completes it with null. Because every
 * path uses TrySetResult, only the first outcome reaches the caller. Billing fields start as a
 * copy of the default shipping address when one exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Add-card page: card details and billing address on one form. The saved card is handed
    /// back to the page that opened it; back hands back null.
    /// </summary>
    public class AddPaymentDetailsViewModel : BaseCreditCardViewModel, INavigationResultHandler
    {
        #region Fields

        /// <summary>
        /// Stays null until SetCompletionSource is called, and every completion below is
        /// null-conditional, so the page also works when nothing awaits a result.
        /// </summary>
        private TaskCompletionSource<object> _navigationResultCompletionSource;
        private bool _isSameAsShippingAddress;
        private ICommand _saveCommand;

        #endregion

        #region Dependencies

        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        public CardRequestType RequestType { get; }

        /// <summary>
        /// Whether the page leaves room for the keyboard under the form.
        /// </summary>
        public bool PaddingKeyboard { get; }

        /// <summary>
        /// Ticking the box copies the default shipping address into the billing fields; unticking
        /// clears them.
        /// </summary>
        public bool IsSameAsShippingAddress
        {
            get => _isSameAsShippingAddress;
            set
            {
                SetField(ref _isSameAsShippingAddress, value);
                // With no shipping address, ticking the box passes null and therefore clears the
                // billing fields, the same as unticking.
                SetBillingAddress(value ? ShippingAddress : null);
            }
        }

        /// <summary>
        /// Built on first read and reused after that.
        /// </summary>
        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is used only for adding a card, so it always passes
        /// CardRequestType.AddCard.
        /// </summary>
        public AddPaymentDetailsViewModel(bool hasCards, bool paddingKeyboard) : this(hasCards, CardRequestType.AddCard)
        {
            PaddingKeyboard = paddingKeyboard;
        }

        /// <summary>
        /// With cards already saved the "mark as default" box is offered; the first card becomes
        /// the default anyway.
        /// </summary>
        public AddPaymentDetailsViewModel(bool hasCards, CardRequestType requestType)
        {
            CanGoBack = true;
            RequestType = requestType;
            Title = AppResources.AddPaymentMethod;
            HasMarkAsDefaultCheckBox = hasCards;
            MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"));
            SameAsShippingCommand = new Command(() => TrackClickEvent("same_as"));

            // Prefers the saved address whose Id matches the default id, then the first saved
            // address, and is null when no addresses are saved.
            ShippingAddress = SharedPreferences.Addresses?.FirstOrDefault(x => x.Id == SharedPreferences.DefaultAddressId)
                              ?? SharedPreferences.Addresses?.FirstOrDefault();
            HasShippingAddress = ShippingAddress != null;
            // Goes through the property setter, so the billing fields are already filled from the
            // shipping address when the form opens.
            IsSameAsShippingAddress = HasShippingAddress;
        }

        #endregion

        #region INavigationResultHandler

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            // Has no effect if a save or back navigation has already completed the source.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Overrides

        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            // Completes only after base navigation has finished, and is ignored if a save already
            // handed back a card.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Methods

        private void SetBillingAddress(AddressModel address)
        {
            Address.Value = address?.AddressLine1;
            ApartmentOrSuite = address?.AddressLine2;
            City.Value = address?.City;
            State.Value = address?.State;
            PostalCode.Value = address?.Zip;
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_creditcard");

            // The billing name is the cardholder's, so the full-name rule checks the same text.
            FullName.Value = CardholderName.Value;
            // When validation fails, nothing is sent and the page stays open.
            if (!ValidateForm())
            {
                return;
            }

            // "MM/YY", checked by the expiry rule: "07/29" is July 2029.
            var dateParts = ExpiryDate.Value.Split('/');
            // Spaces are removed from the number, so "4111 1111 1111 1111" is sent as
            // "4111111111111111".
            var creditCard = new CreditCardModel
            {
                CardNumber = CardNumber.Value?.Replace(" ", ""),
                ExpiringMonth = Convert.ToInt32(dateParts[0]),
                ExpiringYear = Convert.ToInt32(dateParts[1]) + 2000,
                CardCvc = Cvv.Value,
                CardholderName = CardholderName.Value
            };

            // Country is fixed to "US". The phone comes from the shipping address and is null when
            // there is none.
            var address = new AddressModel
            {
                AddressLine1 = Address.Value,
                AddressLine2 = ApartmentOrSuite,
                City = City.Value,
                Country = "US",
                State = State.Value,
                Zip = PostalCode.Value,
                FullName = CardholderName.Value,
                PhoneNumber = ShippingAddress?.PhoneNumber
            };

            DialogService.ShowPleaseWaitView();
            // Only the error message and the card are used. A null card means the save failed.
            var ((errorMessage, _), card) = await PaymentManager.AddCardAsync(creditCard, address);
            DialogService.ClosePleaseWaitView();

            if (card != null)
            {
                TrackClickEvent("save_creditcard_successful");
                // The card becomes the default when the user ticked the box, or when the box was
                // never offered because no cards were saved yet.
                if (IsMarkAsDefaultCheckBox || !HasMarkAsDefaultCheckBox)
                {
                    SharedPreferences.DefaultCardId = card.Id;
                }

                // Refreshes the local cache so other pages see the new card. If the refresh
                // returns null, the cache is left as it was and the save still counts as done.
                var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
                if (paymentInfo != null)
                {
                    PaymentManager.SaveLocalCache(paymentInfo);
                }

                // The card is handed back before the pop, so the opener's await finishes with the
                // card and not with the null from later back handling.
                _navigationResultCompletionSource?.TrySetResult(card);
                await NavigationService.PopAsync();
            }
            else
            {
                // Falls back to a generic message when the server sent no error text.
                await ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? AppResources.SomethingWentWrong : errorMessage);
            }
        }

        #endregion
    }
}
