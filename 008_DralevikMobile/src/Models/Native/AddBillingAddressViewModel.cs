/*
 * Drives a billing-address form for a new credit card. It prefills the form from a shipping
 * address, and on save sends the card and address to PaymentManager.AddCardAsync. The outcome goes
 * back through a TaskCompletionSource that is supplied after construction. The constructor starts
 * an un-awaited lookup of the shipping address and marshals the field writes back to the main
 * thread. After a successful save it either opens the review page (when tag data is present) or
 * completes the source with refreshed payment info. Pressing back completes the source with the
 * form contents, the name and the same-as-shipping flag.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.TormeTor;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Models.Native
{
    public class AddBillingAddressViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private readonly TagDataModel _tagDataModel;
        private readonly CreditCardModel _cardModel;
        private AddressModel _shippingAddress;
        private ICommand _saveCommand;
        private int _maxStep;
        private int _step;
        /// <summary>
        /// Null until SetCompletionSource runs; Release and the back path use ?. for that case.
        /// </summary>
        private TaskCompletionSource<object> _completionSource;

        public BaseAddressViewModel BillingAddressContext { get; }

        public int MaxStep
        {
            get => _maxStep;
            set => SetField(ref _maxStep, value);
        }

        public int Step
        {
            get => _step;
            set => SetField(ref _step, value);
        }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        public AddBillingAddressViewModel(IExtensionNavigationService navigationService, CreditCardModel cardModel,
            TagDataModel tagDataModel, int step, int maxStep, bool isCardMarkAsDefault, AddressModel shippingAddress, string fullName, bool? isSameAsShippingAddress) : base(navigationService)
        {
            _tagDataModel = tagDataModel;
            _cardModel = cardModel;
            _shippingAddress = shippingAddress;

            Step = step;
            MaxStep = maxStep;
            BillingAddressContext = new BaseBillingAddressViewModel
            {
                IsMarkAsDefaultCheckBox = isCardMarkAsDefault,
                SameAsShippingCommand = new Command(OnSameAsShippingCommand)
            };

            // A non-null fullName wins; otherwise the cardholder name on the card fills the field.
            BillingAddressContext.FullName.Value = fullName ?? _cardModel.CardholderName;
            // Defaults to true when no value is given.
            IsSameAsShippingAddress = isSameAsShippingAddress ?? true;

            // Not awaited, so the constructor returns before the shipping address is resolved.
            // Until then SetBillingAddress sees a null _shippingAddress and clears the fields.
            Task.Run(GetShippingAddress);
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            // Completes with null; TrySetResult does nothing if the source already has a result.
            _completionSource?.TrySetResult(null);
        }

        public override void OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            // Completes the caller's source with the current form contents after the base back
            // handling.
            SetCancelledResult();
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_billing_address");

            // An invalid form leaves the loading flag and the completion source untouched.
            if (!BillingAddressContext.ValidateForm())
            {
                return;
            }

            // Country is fixed to US, and the full name travels with the address.
            var address = new AddressModel
            {
                AddressLine1 = BillingAddressContext.Address.Value,
                City = BillingAddressContext.City.Value,
                Country = "US",
                State = BillingAddressContext.State.Value,
                Zip = BillingAddressContext.PostalCode.Value,
                FullName = BillingAddressContext.FullName.Value
            };

            IsLoading = true;
            // Only the second tuple element is used. A null model ends the method without
            // completing the source.
            var (_, model) = await PaymentManager.AddCardAsync(_cardModel, address);
            IsLoading = false;

            if (model != null)
            {
                if (BillingAddressContext.IsMarkAsDefaultCheckBox)
                {
                    // The new card becomes the default only when the checkbox is ticked.
                    SharedPreferences.DefaultCardId = model.Id;
                }

                TrackClickEvent("save_creditcard_successful");

                // With tag data, the review page is shown and the completion source is not
                // completed here.
                if (_tagDataModel != null)
                {
                    await ShowReviewPageAsync(_tagDataModel);
                }
                else
                {
                    var value = await UpdatePaymentInfoCacheAsync();

                    _completionSource.TrySetResult(value);
                }
            }
        }

        private void GetShippingAddress()
        {
            // A shipping address passed to the constructor takes priority over the first saved
            // address.
            if (_shippingAddress == null)
            {
                _shippingAddress = SharedPreferences.Addresses?.FirstOrDefault();
            }

            // This runs on a thread-pool thread through Task.Run, so the writes to the bound
            // fields are moved to the main thread.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (IsSameAsShippingAddress)
                {
                    SetAddress(_shippingAddress);
                }
            });
        }

        protected override void SetBillingAddress(bool hasAddress)
        {
            // Both conditions must hold. If hasAddress is true but no shipping address is known
            // yet, the fields are cleared.
            if (hasAddress && _shippingAddress != null)
            {
                SetAddress(_shippingAddress);
            }
            else
            {
                SetAddress(null);
            }
        }

        /// <summary>
        /// Null clears all four fields; the full name is left as it is.
        /// </summary>
        private void SetAddress(AddressModel address)
        {
            BillingAddressContext.Address.Value = address?.AddressLine1;
            BillingAddressContext.City.Value = address?.City;
            BillingAddressContext.PostalCode.Value = address?.Zip;
            BillingAddressContext.State.Value = address?.State;
        }

        private void SetCancelledResult()
        {
            var address = new AddressModel
            {
                AddressLine1 = BillingAddressContext.Address.Value,
                City = BillingAddressContext.City.Value,
                Country = "US",
                State = BillingAddressContext.State.Value,
                Zip = BillingAddressContext.PostalCode.Value,
                FullName = BillingAddressContext.FullName.Value
            };

            // TrySetResult leaves an already-completed source unchanged, so this has no effect
            // after a successful save has completed it.
            _completionSource?.TrySetResult(new Tuple<AddressModel, string, bool>(address, BillingAddressContext.FullName.Value, IsSameAsShippingAddress));
        }

        private void OnSameAsShippingCommand()
        {
            TrackClickEvent("same_as");
        }
    }
}
