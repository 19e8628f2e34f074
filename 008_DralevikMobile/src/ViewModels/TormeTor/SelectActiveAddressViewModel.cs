using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Page for choosing the shipping address of an order; when the page closes, the selected
    /// AddressModel (or null) is handed back through the completion source.
    /// </summary>
    public class SelectActiveAddressViewModel : BasePageViewModel, INavigationResultHandler, ISelectActiveAddressViewModel
    {
        #region Fields

        private TaskCompletionSource<object> _completionSource;

        #endregion

        #region Services

        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        public BaseSelectActiveAddressViewModel Context { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The address passed in must not be null when addresses are stored, because the rows
        /// compare against its Id.
        /// </summary>
        public SelectActiveAddressViewModel(AddressModel address)
        {
            CanGoBack = true;
            Title = AppResources.SelectShippingAddress;
            PageName = "select_active_address";
            Context = new BaseSelectActiveAddressViewModel(address, this);
        }

        #endregion

        #region INavigationResultHandler

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Hands back the selected address before base navigation runs, so whoever awaits the
        /// result gets it as the page closes.
        /// </summary>
        protected override Task OnGoBackCommandAsync()
        {
            var selectedAddress = Context.Addresses?.FirstOrDefault(c => c?.IsSelected == true);
            _completionSource?.TrySetResult(selectedAddress?.Address);

            return base.OnGoBackCommandAsync();
        }

        #endregion

        #region ISelectActiveAddressViewModel

        public async Task OnRemoveAddressCommand(SelectableAddressViewModel model)
        {
            TrackClickEvent("remove_shipping_address");

            var popupResult = await DialogService.ShowPopup<PopupResult, DoubleButtonsPopupViewModel>(new DoubleButtonsPopupViewModel
            {
                OkButtonText = AppResources.Yes,
                CancelButtonText = AppResources.No,
                Message = AppResources.RemoveShippingAddressText
            });

            if (popupResult == PopupResult.Ok)
            {
                DialogService.ShowPleaseWaitView();
                var (isSucceeded, _) = await PaymentManager.DeleteShippingAddressAsync(model.Address.Id);
                if (isSucceeded)
                {
                    await UpdatePaymentInfoCacheAsync();
                }
                DialogService.ClosePleaseWaitView();
            }

            // Runs even when the removal was cancelled or failed, so the list always ends with a
            // selection when it has any entries.
            Context.SelectFirstIfNeeded();
        }

        public async Task OnAddNewAddressCommand()
        {
            TrackClickEvent("add_shipping_address");

            var viewModel = new AddShippingAddressViewModel(Context.Addresses.Any(), false, false);
            var result = await NavigationService.NavigateToAsyncWithResult(viewModel);

            // Only a returned address means a save; the cache is refreshed by the add page.
            if (result is AddressModel)
            {
                Context.InitializeData();
            }
        }

        public async Task OnEditAddressCommand(SelectableAddressViewModel model)
        {
            TrackClickEvent("edit_shipping_address");

            var isDefault = SharedPreferences.DefaultAddressId == model.Address.Id;
            var viewModel = new EditShippingAddressViewModel(model.Address, Context.Addresses.Count > 1, isDefault);
            var result = await NavigationService.NavigateToAsyncWithResult(viewModel);

            if (result is AddressModel address)
            {
                // The edited copy stays selected after the rebuild.
                Context.UpdateSelectedAddress(address);
                await UpdatePaymentInfoCacheAsync();
            }
        }

        #endregion

        #region Utils

        /// <summary>
        /// Reloads the stored addresses and rebuilds the list; a failed reload leaves both as they
        /// are.
        /// </summary>
        private async Task UpdatePaymentInfoCacheAsync()
        {
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            if (paymentInfo != null)
            {
                PaymentManager.SaveLocalCache(paymentInfo);
                Context.InitializeData();
            }
        }

        #endregion
    }
}
