/*
 * Turns a saved shipping address into an editable form and sends the edits back as an update. The
 * constructor fills the base form fields from the AddressModel. The update command validates them,
 * builds a new model through CreateAddressModel, keeps the existing Id and calls
 * PaymentManager.UpdateShippingAddressAsync. A saved result goes to the awaiting page through the
 * completion source before the pop, while back and Release hand back null. Every completion uses
 * TrySetResult, so only the first of these reaches the caller.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Edits a saved shipping address; the updated address is handed back to the page that opened
    /// it, and back hands back null.
    /// </summary>
    public class EditShippingAddressViewModel : BaseShippingAddressViewModel, INavigationResultHandler
    {
        #region Fields

        /// <summary>
        /// Given through SetCompletionSource and may stay null, so every use goes through ?..
        /// </summary>
        private TaskCompletionSource<object> _navigationResultCompletionSource;
        private ICommand _updateCommand;

        #endregion

        #region Dependencies

        /// <summary>
        /// Resolved from the container on each access rather than held.
        /// </summary>
        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        public AddressModel ExistingAddress { get; }

        /// <summary>
        /// Built on first read and reused afterwards.
        /// </summary>
        public ICommand UpdateCommand => _updateCommand ??= new AsyncCommand(OnUpdateCommand);

        #endregion

        #region Constructors

        /// <summary>
        /// The full name is split at its first space: "Ann Lee Smith" gives "Ann" and "Lee Smith".
        /// </summary>
        public EditShippingAddressViewModel(AddressModel address, bool hasDefaultSetting, bool isDefault)
        {
            CanGoBack = true;
            Title = AppResources.ShippingAddress;
            ExistingAddress = address;
            HasMarkAsDefaultCheckBox = hasDefaultSetting;
            IsMarkAsDefaultCheckBox = isDefault;
            MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"));

            // A null name becomes empty, leaving both first and last name empty.
            var fullName = address.FullName?.Trim() ?? string.Empty;
            var spaceIndex = fullName.IndexOf(' ');
            FirstName.Value = spaceIndex < 0 ? fullName : fullName.Substring(0, spaceIndex);
            // The extra Trim drops repeated spaces: "Ann  Lee" gives "Lee", not " Lee".
            LastName.Value = spaceIndex < 0 ? string.Empty : fullName.Substring(spaceIndex + 1).Trim();
            // Every "+1" in the number is removed, so "+15550100" shows as "5550100"; a null
            // number stays null.
            Phone.Value = address.PhoneNumber?.Replace("+1", string.Empty);
            Address.Value = address.AddressLine1;
            ApartmentOrSuite = address.AddressLine2;
            City.Value = address.City;
            State.Value = address.State;
            PostalCode.Value = address.Zip;
        }

        #endregion

        #region INavigationResultHandler

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Overrides

        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            // If the update already completed the source with the saved address, this null is
            // ignored.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Methods

        private async Task OnUpdateCommand()
        {
            TrackClickEvent("save_shipping_address");
            if (!ValidateForm())
            {
                return;
            }

            var address = CreateAddressModel();
            // The built model carries the existing Id so the update targets the same address.
            address.Id = ExistingAddress.Id;

            DialogService.ShowPleaseWaitView();
            // A null savedAddress is the failure signal; the second part of the error tuple is not
            // used.
            var ((errorMessage, _), savedAddress) = await PaymentManager.UpdateShippingAddressAsync(ExistingAddress.Id, address);
            DialogService.ClosePleaseWaitView();

            if (savedAddress != null)
            {
                TrackClickEvent("save_shipping_address_successful");
                if (IsMarkAsDefaultCheckBox)
                {
                    // An unticked box leaves any earlier default id as it is.
                    SharedPreferences.DefaultAddressId = savedAddress.Id;
                }

                // Set before popping so the awaiting page has the saved address as this page
                // closes.
                _navigationResultCompletionSource?.TrySetResult(savedAddress);
                await NavigationService.PopAsync();
            }
            else
            {
                await ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? AppResources.SomethingWentWrong : errorMessage);
            }
        }

        #endregion
    }
}
