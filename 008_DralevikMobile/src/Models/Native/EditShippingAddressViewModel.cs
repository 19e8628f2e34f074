/*
 * Fills a shipping form from the given address, then saves the edit through PaymentManager and
 * reports the result through a task source set by the navigation service. Each completion uses
 * TrySetResult, so only the first one counts. A save sets (true, savedAddress) before the pop, and
 * the Release the pop triggers then has no effect. Back and Release both give (false, null).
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
    /// Edits a saved shipping address; hands back (true, updated address) after a save and
    /// (false, null) on back.
    /// </summary>
    public class EditShippingAddressViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private readonly AddressModel _address;
        private ICommand _saveCommand;
        /// <summary>
        /// Null until SetCompletionSource runs; the null-conditional completions keep a push
        /// without a result working.
        /// </summary>
        private TaskCompletionSource<object> _completionSource;

        public BaseShippingAddressViewModel ShippingAddressContext { get; }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        public EditShippingAddressViewModel(IExtensionNavigationService navigationService, AddressModel address) : base(navigationService)
        {
            PageName = "kp_edit_shipping_address";
            _address = address;

            ShippingAddressContext = new BaseShippingAddressViewModel
            {
                MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"))
            };

            // The full name is split at its first space: "Ann Lee Smith" gives "Ann" and
            // "Lee Smith".
            var fullName = address.FullName?.Trim() ?? string.Empty;
            // With no space, the whole name becomes the first name and the last name is empty. A
            // null or blank name gives two empty fields. The trim keeps a leading space from
            // yielding an empty first name.
            var spaceIndex = fullName.IndexOf(' ');
            ShippingAddressContext.FirstName.Value = spaceIndex < 0 ? fullName : fullName.Substring(0, spaceIndex);
            ShippingAddressContext.LastName.Value = spaceIndex < 0 ? string.Empty : fullName.Substring(spaceIndex + 1).Trim();
            ShippingAddressContext.Phone.Value = address.PhoneNumber;
            ShippingAddressContext.Address.Value = address.AddressLine1;
            ShippingAddressContext.ApartmentOrSuite = address.AddressLine2;
            ShippingAddressContext.City.Value = address.City;
            ShippingAddressContext.State.Value = address.State;
            ShippingAddressContext.PostalCode.Value = address.Zip;
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            // Called by the navigation service whenever this view is removed from its stack.
            _completionSource?.TrySetResult((false, (AddressModel)null));
        }

        public override void OnBackButtonPressed()
        {
            _completionSource?.TrySetResult((false, (AddressModel)null));
            base.OnBackButtonPressed();
        }

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_shipping_address");
            // Ignored while a save is in flight or the form fails validation.
            if (IsLoading || !ShippingAddressContext.ValidateForm())
            {
                return;
            }

            var address = ShippingAddressContext.CreateAddressModel();
            // The existing Id is copied so the update refers to the same stored address.
            address.Id = _address.Id;

            IsLoading = true;
            var ((errorMessage, _), savedAddress) = await PaymentManager.UpdateShippingAddressAsync(_address.Id, address);
            IsLoading = false;

            if (savedAddress == null)
            {
                // A null saved address means failure; an empty message falls back to the generic
                // text.
                await DialogPresenter.ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? Resources.AppResources.SomethingWentWrong : errorMessage);
                return;
            }

            TrackClickEvent("save_shipping_address_successful");
            if (ShippingAddressContext.IsMarkAsDefaultCheckBox)
            {
                // The id stored as default is the one the server returned.
                SharedPreferences.DefaultAddressId = savedAddress.Id;
            }

            // The cache is refreshed first so the caller sees the update, then the result is set
            // and the view is popped.
            await UpdatePaymentInfoCacheAsync();
            _completionSource?.TrySetResult((true, savedAddress));
            await NavigationService.PopViewAsync();
        }
    }
}
