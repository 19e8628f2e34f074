/*
 * Lets the user pick, add, edit or remove a shipping address, and returns the chosen AddressModel
 * to the page that pushed it. The list and its selection live in Context. The handlers here open
 * the add, edit and confirm pages, refresh the payment cache after a delete, and ask Context to
 * rebuild. The result travels through a TaskCompletionSource: SetCompletionSource stores it, back
 * navigation completes it with the selected address or null, and Release completes it with null if
 * nothing else has.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.TormeTor;

namespace Dralevik.Mobile.Models.Native
{
    public class SelectActiveAddressViewModel : BasePaymentViewModel, INavigationResultHandler, ISelectActiveAddressViewModel
    {
        private TaskCompletionSource<object> _completionSource;

        public BaseSelectActiveAddressViewModel Context { get; }

        public SelectActiveAddressViewModel(IExtensionNavigationService navigationService, AddressModel address) : base(navigationService)
        {
            Context = new BaseSelectActiveAddressViewModel(address, this);
        }

        /// <summary>
        /// Must run before OnBackButtonPressed, which uses the stored source without a null check.
        /// </summary>
        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            // TrySetResult does nothing if back navigation has already completed the task, so an
            // address chosen earlier is kept.
            _completionSource?.TrySetResult(null);
        }

        public async Task OnRemoveAddressCommand(SelectableAddressViewModel model)
        {
            TrackClickEvent("remove_shipping_address");
            var result = await DialogPresenter.ShowPopupResultAlertAsync(Resources.AppResources.RemoveShippingAddressText);
            if (result == PopupResult.Ok)
            {
                // The returned message is not used; a failed delete skips the cache refresh and
                // the rebuild.
                var (IsSucceeded, Message) = await PaymentManager.DeleteShippingAddressAsync(model.Address.Id);
                if (IsSucceeded)
                {
                    await UpdatePaymentInfoCacheAsync();
                    Context.InitializeData();
                }
            }
            // Runs on every path, including a cancelled dialog or a failed delete.
            Context.SelectFirstIfNeeded();
        }

        public async Task OnAddNewAddressCommand()
        {
            TrackClickEvent("add_shipping_address");
            var payload = new AddShippingAddressViewModel(NavigationService, null, overrideAsDefault: true);
            // The mark-as-default checkbox is offered only when at least one address already
            // exists.
            payload.ShippingAddressContext.HasMarkAsDefaultCheckBox = Context.Addresses.Count > 0;
            var createView = new AddShippingAddressView(NavigationService)
            {
                BindingContext = payload
            };
            var result = await NavigationService.PushViewWithResultAsync(createView);
            if (result is bool)
            {
                Context.InitializeData();
            }
        }

        public async Task OnEditAddressCommand(SelectableAddressViewModel model)
        {
            TrackClickEvent("edit_shipping_address");
            var payload = new EditShippingAddressViewModel(NavigationService, model.Address);
            // Here the edited address is itself counted in Addresses, so the checkbox needs more
            // than one entry.
            payload.ShippingAddressContext.HasMarkAsDefaultCheckBox = Context.Addresses.Count > 1;
            payload.ShippingAddressContext.IsMarkAsDefaultCheckBox = model.Address.IsDefault;
            var editView = new EditShippingAddressView(NavigationService)
            {
                BindingContext = payload
            };
            var result = await NavigationService.PushViewWithResultAsync(editView);
            // Only a (true, address) tuple counts as a saved edit; the selection is updated before
            // the list is rebuilt.
            if (result is ValueTuple<bool, AddressModel> resultModel && resultModel.Item1)
            {
                Context.UpdateSelectedAddress(resultModel.Item2);
                Context.InitializeData();
            }
        }

        public override void OnBackButtonPressed()
        {
            var selectedAddress = Context.Addresses?.FirstOrDefault(c => c?.IsSelected == true);
            if (selectedAddress != null)
            {
                _completionSource.TrySetResult(selectedAddress.Address);
            }
            else
            {
                _completionSource.TrySetResult(null);
            }
            base.OnBackButtonPressed();
        }
    }
}
