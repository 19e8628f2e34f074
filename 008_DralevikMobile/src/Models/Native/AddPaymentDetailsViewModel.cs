/*
 * Builds the card form from the stored addresses and checkbox state. On save it validates the
 * form, turns its fields into a card and a billing address, and sends both in one PaymentManager
 * call. A failed call shows the returned message. A successful one may set the default card, then
 * either opens the order review for the product or refreshes the cached payment info, settles the
 * caller's completion source and pops the view. The completion source is the caller's way to learn
 * the outcome: null on back or release, true or false after a save.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.ViewModels.TormeTor;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Card form with its billing address in one view. A save with a product moves on to the order
    /// review; otherwise the view hands back true and closes.
    /// </summary>
    public class AddPaymentDetailsViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private readonly TagDataModel _tagDataModel;
        private readonly bool _overrideAsDefault;
        private AddressModel _shippingAddress;
        private bool _hasShippingAddress;
        private ICommand _saveCommand;
        /// <summary>
        /// Every path uses TrySetResult, so whichever outcome comes first wins and later calls do
        /// nothing.
        /// </summary>
        private TaskCompletionSource<object> _completionSource;

        public BaseCreditCardViewModel BaseCreditCardContext { get; }

        public bool HasShippingAddress
        {
            get => _hasShippingAddress;
            set => SetField(ref _hasShippingAddress, value);
        }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        /// <summary>
        /// With overrideAsDefault the new card becomes the default when the box is ticked, or when
        /// the box is hidden because it is the first card.
        /// </summary>
        public AddPaymentDetailsViewModel(IExtensionNavigationService navigationService, TagDataModel tagDataModel, bool overrideAsDefault) : base(navigationService)
        {
            PageName = "kp_add_creditcard";
            _tagDataModel = tagDataModel;
            _overrideAsDefault = overrideAsDefault;

            // The default checkbox is offered only when a card already exists, so a first card
            // gets no box.
            BaseCreditCardContext = new BaseCreditCardViewModel
            {
                HasMarkAsDefaultCheckBox = SharedPreferences.HasCreditCard,
                SameAsShippingCommand = new Command(() => TrackClickEvent("same_as")),
                MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"))
            };

            // Prefers the default address and falls back to the first one; the result is null when
            // no addresses are stored.
            _shippingAddress = SharedPreferences.Addresses?.FirstOrDefault(x => x.Id == SharedPreferences.DefaultAddressId)
                               ?? SharedPreferences.Addresses?.FirstOrDefault();
            HasShippingAddress = _shippingAddress != null;
            BaseCreditCardContext.HasShippingAddress = HasShippingAddress;
            BaseCreditCardContext.ShippingAddress = _shippingAddress;
            // This must run after _shippingAddress is set, because the setter calls
            // SetBillingAddress, which reads that field to prefill the billing fields or clears
            // them when there is no address.
            IsSameAsShippingAddress = HasShippingAddress;
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }

        public override void OnBackButtonPressed()
        {
            _completionSource?.TrySetResult(null);
            base.OnBackButtonPressed();
        }

        protected override void SetBillingAddress(bool hasAddress)
        {
            // Unticking passes false, which empties every billing field.
            var address = hasAddress ? _shippingAddress : null;
            BaseCreditCardContext.Address.Value = address?.AddressLine1;
            BaseCreditCardContext.ApartmentOrSuite = address?.AddressLine2;
            BaseCreditCardContext.City.Value = address?.City;
            BaseCreditCardContext.State.Value = address?.State;
            BaseCreditCardContext.PostalCode.Value = address?.Zip;
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_creditcard");

            // The billing name is the cardholder's, so the full-name rule checks the same text.
            BaseCreditCardContext.FullName.Value = BaseCreditCardContext.CardholderName.Value;
            // IsLoading stops a second tap from sending the card twice while a save is still
            // running.
            if (IsLoading || !BaseCreditCardContext.ValidateForm())
            {
                return;
            }

            // "MM/YY", checked by the expiry rule: "07/29" is July 2029.
            var dateParts = BaseCreditCardContext.ExpiryDate.Value.Split('/');
            // Spaces are stripped, so "4242 4242 4242 4242" is sent as sixteen digits.
            var creditCard = new CreditCardModel
            {
                CardNumber = BaseCreditCardContext.CardNumber.Value?.Replace(" ", ""),
                ExpiringMonth = Convert.ToInt32(dateParts[0]),
                ExpiringYear = Convert.ToInt32(dateParts[1]) + 2000,
                CardCvc = BaseCreditCardContext.Cvv.Value,
                CardholderName = BaseCreditCardContext.CardholderName.Value
            };

            // Country is always "US" here; the phone comes from the shipping address and is null
            // without one.
            var address = new AddressModel
            {
                AddressLine1 = BaseCreditCardContext.Address.Value,
                AddressLine2 = BaseCreditCardContext.ApartmentOrSuite,
                City = BaseCreditCardContext.City.Value,
                Country = "US",
                State = BaseCreditCardContext.State.Value,
                Zip = BaseCreditCardContext.PostalCode.Value,
                FullName = BaseCreditCardContext.CardholderName.Value,
                PhoneNumber = _shippingAddress?.PhoneNumber
            };

            IsLoading = true;
            // Only the message of the first result pair is used, and a null card means the save
            // failed.
            var ((errorMessage, _), card) = await PaymentManager.AddCardAsync(creditCard, address);
            IsLoading = false;

            if (card == null)
            {
                await DialogPresenter.ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? Resources.AppResources.SomethingWentWrong : errorMessage);
                return;
            }

            TrackClickEvent("save_creditcard_successful");
            // With overrideAsDefault, a first card (no box shown) becomes the default, and so does
            // a card whose box is shown and ticked; if the box is shown and unticked, the old
            // default stays. Without overrideAsDefault the default never changes here.
            if (_overrideAsDefault && (BaseCreditCardContext.IsMarkAsDefaultCheckBox || !BaseCreditCardContext.HasMarkAsDefaultCheckBox))
            {
                SharedPreferences.DefaultCardId = card.Id;
            }

            if (_tagDataModel != null)
            {
                await ShowReviewPageAsync(_tagDataModel);
            }
            else
            {
                // This is false when the reload returned nothing, and the caller receives that
                // value.
                var isUpdated = await UpdatePaymentInfoCacheAsync();
                _completionSource?.TrySetResult(isUpdated);
                await NavigationService.PopViewAsync();
            }
        }
    }
}
