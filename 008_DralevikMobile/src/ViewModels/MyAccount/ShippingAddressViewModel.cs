/*
 * Shows the user's saved shipping addresses and lets them add, edit or remove one. A single reload
 * method fetches payment info, stores it in the local cache and, on the main thread, fills the
 * address list and marks one address as default. The constructor starts that load in the
 * background, and IsLoading stays true until it finishes. Each command calls the same reload after
 * a successful outcome: the add or edit page returning an AddressModel, or the delete call
 * reporting success.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.ViewModels.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class ShippingAddressViewModel : BasePageViewModel
    {
        private PaymentManager PaymentManager =>
            DependencyService.Container.Resolve<PaymentManager>();

        /// <summary>
        /// The stored default id is compared against -1, so any saved id of 0 or more counts as a
        /// chosen default.
        /// </summary>
        private long _noneExistingId = -1;

        #region Fields

        private bool _hasAddress;
        private bool _isLoading;
        private List<AddressModel> _addresses;

        private ICommand _addAddressCommand;
        private ICommand _editAddressCommand;
        private ICommand _removeShippingAddressCommand;

        #endregion

        #region Properties

        public bool HasAddress
        {
            get => _hasAddress;
            set => SetField(ref _hasAddress, value);
        }

        public List<AddressModel> Addresses
        {
            get => _addresses;
            set => SetField(ref _addresses, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }
        #endregion

        #region Commands

        public ICommand AddAddressCommand => _addAddressCommand ?? (_addAddressCommand = new AsyncCommand(OnAddAddressCommand));

        public ICommand RemoveShippingAddressCommand => _removeShippingAddressCommand
            ?? (_removeShippingAddressCommand = new AsyncCommand<AddressModel>(OnRemoveShippingAddressCommand));

        public ICommand EditAddressCommand => _editAddressCommand 
            ?? (_editAddressCommand = new AsyncCommand<AddressModel>(OnEditAddressCommand));

        #endregion

        #region Constructors

        public ShippingAddressViewModel()
        {
            CanGoBack = true;
            PageName = "shipping_address";
            Title = AppResources.ShippingAddress;
            IsLoading = true;

            // Fire-and-forget: the constructor returns before any data arrives, which is why
            // IsLoading is set to true just above.
            Task.Run(InitAsync);
        }

        #endregion

        #region Private Helpers

        private async Task InitAsync()
        {
            await InitializeTormeTorDataAsync();
        }

        private async Task InitializeTormeTorDataAsync()
        {
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            // All bindable properties are updated on the main thread, because this method can run
            // on a thread-pool thread.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                // When no payment info comes back, HasAddress and Addresses keep their previous
                // values, but IsLoading is still cleared below.
                if (paymentInfo != null)
                {
                    PaymentManager.SaveLocalCache(paymentInfo);
                    HasAddress = paymentInfo.IsNotAddressEmpty();
                    if (HasAddress)
                    {
                        if (SharedPreferences.DefaultAddressId > _noneExistingId)
                        {
                            // If the saved default id is missing from the list, the first address
                            // is flagged instead. For example, a saved id of 42 with addresses 7
                            // and 9 marks 7. Only the model's IsDefault flag changes; the saved
                            // preference stays as it was.
                            var address = paymentInfo.Entity.Addresses.FirstOrDefault(c => c.Id == SharedPreferences.DefaultAddressId) 
                                ?? paymentInfo.Entity.Addresses.FirstOrDefault();
                            if (address != null)
                                address.IsDefault = true;
                        }
                        // Set only when addresses exist, so an empty result leaves any earlier
                        // list in place.
                        Addresses = paymentInfo.Entity.Addresses;
                    }
                }
                IsLoading = false;
            });
        }

        #endregion

        #region Command Handlers

        private async Task OnAddAddressCommand()
        {
            TrackClickEvent("add_creditcard", null);
            var viewModel = new AddShippingAddressViewModel(HasAddress, false, false);

            // The list reloads only when the page returns an AddressModel; any other result,
            // including null, leaves it unchanged.
            var result = await NavigationService.NavigateToAsyncWithResult(viewModel, animated: true);
            switch (result)
            {
                case AddressModel _:
                    await InitializeTormeTorDataAsync();
                    break;
            }
        }

        private async Task OnEditAddressCommand(AddressModel model)
        {
            TrackClickEvent("edit_shipping_address", null);
            // The default is judged by the saved preference, not by IsDefault, which the reload
            // may have set through the first-address fallback.
            var isDefault = SharedPreferences.DefaultAddressId == model.Id;
            // The edit page is told whether other addresses exist besides this one.
            var viewModel = new EditShippingAddressViewModel(model, Addresses.Count > 1, isDefault);

            var result = await NavigationService.NavigateToAsyncWithResult(viewModel, animated: true);
            switch (result)
            {
                case AddressModel _:
                    await InitializeTormeTorDataAsync();
                    break;
            }
        }

        private async Task OnRemoveShippingAddressCommand(AddressModel address)
        {
            TrackClickEvent("remove_shipping_address", null);
            var popupResult = await DialogService
                .ShowPopup<PopupResult, DoubleButtonsPopupViewModel>(new DoubleButtonsPopupViewModel
                {
                    Message = AppResources.RemoveShippingAddressText,
                    OkButtonText = AppResources.Delete,
                    CancelButtonText = AppResources.Cancel,
                    PageName = "remove_shipping_address"
                });

            if (popupResult == PopupResult.Ok)
            {
                // The wait view is closed after the delete call whether or not it succeeded; the
                // second tuple value is ignored.
                DialogService.ShowPleaseWaitView(false);
                var (itemIsRemoved, _) = await PaymentManager.DeleteShippingAddressAsync(addressId: address.Id);

                if (itemIsRemoved)
                {
                    await InitializeTormeTorDataAsync();
                }
                DialogService.ClosePleaseWaitView();
            }
        }
        #endregion
    }
}
