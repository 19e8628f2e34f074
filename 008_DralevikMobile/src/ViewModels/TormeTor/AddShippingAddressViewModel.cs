/*
 * Collects a new shipping address through the shared address form, validates it, and saves it with
 * PaymentManager.AddShippingAddressAsync behind a please-wait view. The opening page passes in a
 * TaskCompletionSource. A successful save completes it with the saved address and pops the page.
 * Back or Release completes it with null. TrySetResult lets only the first outcome through.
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
    /// New shipping address page. The saved address is handed back to the page that opened it;
    /// back hands back null.
    /// </summary>
    public class AddShippingAddressViewModel : BaseShippingAddressViewModel, INavigationResultHandler
    {
        #region Fields

        /// <summary>
        /// Null until SetCompletionSource is called, so completing it is skipped when the page was
        /// opened without awaiting a result.
        /// </summary>
        private TaskCompletionSource<object> _navigationResultCompletionSource;
        private ICommand _saveCommand;

        #endregion

        #region Dependencies

        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        /// <summary>
        /// Part of the checkout that starts from a product: the page shows the checkout logo.
        /// </summary>
        public bool IsFullProcess { get; }

        public bool IsStepsVisible { get; }

        public ICommand SaveCommand => _saveCommand ??= new AsyncCommand(OnSaveCommand);

        #endregion

        #region Constructors

        /// <summary>
        /// With addresses already saved the "mark as default" box is offered; the first address
        /// becomes the default anyway.
        /// </summary>
        public AddShippingAddressViewModel(bool hasAddresses, bool isFullProcess, bool isStepsVisible)
        {
            CanGoBack = true;
            IsFullProcess = isFullProcess;
            IsStepsVisible = isStepsVisible;
            // In the full checkout flow the title is left empty.
            Title = isFullProcess ? string.Empty : AppResources.AddShippingAddress;
            HasMarkAsDefaultCheckBox = hasAddresses;
            // Tracks only the tap; the box's checked state is read from IsMarkAsDefaultCheckBox at
            // save time.
            MarkAsDefaultCommand = new Command(() => TrackClickEvent("mark_as_default"));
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
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Methods

        private async Task OnSaveCommand()
        {
            TrackClickEvent("save_shipping_address");
            if (!ValidateForm())
            {
                return;
            }

            var address = CreateAddressModel();

            DialogService.ShowPleaseWaitView();
            // Only the error message and the saved address are used. A null address means the save
            // failed.
            var ((errorMessage, _), savedAddress) = await PaymentManager.AddShippingAddressAsync(address);
            DialogService.ClosePleaseWaitView();

            if (savedAddress != null)
            {
                TrackClickEvent("save_shipping_address_successful");
                // Sets the default when the user ticked the box, or when no addresses existed and
                // the box was not shown.
                if (IsMarkAsDefaultCheckBox || !HasMarkAsDefaultCheckBox)
                {
                    SharedPreferences.DefaultAddressId = savedAddress.Id;
                }

                // Refreshes the cached payment info. A null result leaves the old cache in place
                // without undoing the save.
                var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
                if (paymentInfo != null)
                {
                    PaymentManager.SaveLocalCache(paymentInfo);
                }

                // Completed before popping, so any later null from back handling is ignored.
                _navigationResultCompletionSource?.TrySetResult(savedAddress);
                await NavigationService.PopAsync();
            }
            else
            {
                // Shows the server's message, or a generic one when it is empty, and keeps the
                // form open.
                await ShowAlertAsync(string.IsNullOrEmpty(errorMessage) ? AppResources.SomethingWentWrong : errorMessage);
            }
        }

        #endregion
    }
}
