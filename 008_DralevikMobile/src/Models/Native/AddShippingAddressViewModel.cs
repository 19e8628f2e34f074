/*
 * Follows the same save path as the card form but for a shipping address alone. The address
 * context validates the form and builds the model, and PaymentManager stores it. On success the
 * address may become the default, then the view either goes to the order review or refreshes the
 * cache, settles the caller's completion source and pops. There is no billing form here, so the
 * base SetBillingAddress stays a no-op.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.ViewModels.TormeTor;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// New shipping address form. A save with a product moves on to the order review; otherwise
    /// the view hands back true and closes.
    /// </summary>
    public class AddShippingAddressViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private readonly TagDataModel _tagDataModel;
        private readonly bool _overrideAsDefault;
        private ICommand _saveCommand;
        /// <summary>
        /// This is resolved with null on back or release, or with the cache refresh result after a
        /// save; TrySetResult lets only the first outcome count.
        /// </summary>
        private TaskCompletionSource<object> _completionSource;

        public BaseShippingAddressViewModel ShippingAddressContext { get; }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        /// <summary>
        /// With overrideAsDefault the new address becomes the default when the box is ticked, or
        /// when the box is hidden because it is the first address.
        /// </summary>
        public AddShippingAddressViewModel(IExtensionNavigationService navigationService, TagDataModel tagDataModel, bool overrideAsDefault) : base(navigationService)
        {
            PageName = "kp_add_shipping_address";
            _tagDataModel = tagDataModel;
            _overrideAsDefault = overrideAsDefault;

            ShippingAddressContext = new BaseShippingAddressViewModel
            {
                HasMarkAsDefaultCheckBox = SharedPreferences.HasAddress,
                MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"))
            };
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

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_shipping_address");
            // IsLoading blocks a repeated tap while a save is still in flight.
            if (IsLoading || !ShippingAddressContext.ValidateForm())
            {
                return;
            }

            var address = ShippingAddressContext.CreateAddressModel();

            IsLoading = true;
            var ((errorMessage, _), savedAddress) = await PaymentManager.AddShippingAddressAsync(address);
            IsLoading = false;

            if (savedAddress == null)
            {
                await DialogPresenter.ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? Resources.AppResources.SomethingWentWrong : errorMessage);
                return;
            }

            TrackClickEvent("save_shipping_address_successful");
            // For example, with overrideAsDefault and no earlier address the box is hidden, so the
            // new address becomes the default whatever the checkbox value is.
            if (_overrideAsDefault && (ShippingAddressContext.IsMarkAsDefaultCheckBox || !ShippingAddressContext.HasMarkAsDefaultCheckBox))
            {
                SharedPreferences.DefaultAddressId = savedAddress.Id;
            }

            if (_tagDataModel != null)
            {
                await ShowReviewPageAsync(_tagDataModel);
            }
            else
            {
                // Refreshes the cache so the caller reads the new address; the result is false if
                // nothing came back.
                var isUpdated = await UpdatePaymentInfoCacheAsync();
                _completionSource?.TrySetResult(isUpdated);
                await NavigationService.PopViewAsync();
            }
        }
    }
}
