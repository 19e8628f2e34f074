/*
 * Builds a selectable list of the saved addresses held in shared preferences and tracks which one
 * the user picks. The constructor stores the incoming address first, because InitializeData marks
 * as selected the saved address whose Id matches it; if none matches, the first address is
 * selected instead. Tapping an address is handled here, while the remove, add and edit commands
 * are passed straight to the callback service. UpdateSelectedAddress changes only the stored
 * address, so the IsSelected flags follow it only after InitializeData runs again.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseSelectActiveAddressViewModel : ViewModels.Base.ExtendedBindableObject
    {
        #region Fields

        /// <summary>
        /// Receives the remove, add and edit actions; this class does not change the list for them
        /// itself.
        /// </summary>
        private readonly ISelectActiveAddressViewModel CallbackService;
        private List<SelectableAddressViewModel> _addressModel;
        private ICommand _selectActiveAddressCommand;
        private ICommand _addNewAddressCommand;
        private ICommand _editAddressCommand;
        private ICommand _removeAddressCommand;
        private TaskCompletionSource<object> _completionSource;
        private AddressModel _selectedAddress;


        #endregion

        #region Dependencies

        /// <summary>
        /// Resolved from the container on every access, so InitializeData and BuildAddress always
        /// read the current preferences.
        /// </summary>
        protected ISharedPreferences SharedPreferences => Dralevik.Mobile.Services.DependencyService.Container.Resolve<ISharedPreferences>();

        #endregion

        #region Properties

        public ICommand SelectActiveAddressCommand => _selectActiveAddressCommand ?? (_selectActiveAddressCommand = new Command<SelectableAddressViewModel>(OnSelectActiveAddressCommand));

        public ICommand RemoveAddressCommand => _removeAddressCommand ?? (_removeAddressCommand = new AsyncCommand<SelectableAddressViewModel>(OnRemoveAddressCommand));

        public ICommand AddNewAddressCommand => _addNewAddressCommand ?? (_addNewAddressCommand = new AsyncCommand(OnAddNewAddressCommand));

        public ICommand EditAddressCommand => _editAddressCommand ?? (_editAddressCommand = new AsyncCommand<SelectableAddressViewModel>(OnEditAddressCommand));

        public List<SelectableAddressViewModel> Addresses
        {
            get => _addressModel;
            set => SetField(ref _addressModel, value);
        }

        #endregion


        public BaseSelectActiveAddressViewModel(AddressModel address, ISelectActiveAddressViewModel callbackService)
        {
            PageName = "select_active_address";
            CallbackService = callbackService;
            // Must be set before InitializeData, because BuildAddress reads its Id for every saved
            // address; with any saved addresses present, a non-null address is required.
            _selectedAddress = address;
            InitializeData();
        }

        #region Commands

        private void OnSelectActiveAddressCommand(SelectableAddressViewModel model)
        {
            TrackClickEvent("select_shipping_address");
            _selectedAddress = model.Address;
            foreach (var item in Addresses)
            {
                // Items are compared by reference, so only the tapped item ends up selected and
                // all the others are cleared.
                item.IsSelected = item == model;
                OnPropertyChanged(nameof(SelectableAddressViewModel.IsSelected));
            }
        }

        private Task OnRemoveAddressCommand(SelectableAddressViewModel model) => CallbackService.OnRemoveAddressCommand(model);

        private Task OnAddNewAddressCommand() => CallbackService.OnAddNewAddressCommand();

        private Task OnEditAddressCommand(SelectableAddressViewModel model) => CallbackService.OnEditAddressCommand(model);


        #endregion

        public void InitializeData()
        {
            var addresses = SharedPreferences.Addresses;
            Addresses = addresses != null && addresses.Any() ? new List<SelectableAddressViewModel>(addresses.Select(BuildAddress)) : new List<SelectableAddressViewModel>();
            // With one address it is always selected. With several and no Id match, the first is
            // selected, so a non-empty list always has a selection.
            if (Addresses.Count == 1 || (Addresses.Any() && !Addresses.Any(x => x.IsSelected)))
                Addresses.First().IsSelected = true;
        }

        /// <summary>
        /// Does not touch the IsSelected flags already on the list items.
        /// </summary>
        public void UpdateSelectedAddress(AddressModel model) => _selectedAddress = model;

        public void SelectFirstIfNeeded()
        {
            // Null-safe at both the list and the item level, so a missing list or a null entry
            // does not throw here.
            var selecteAddress = Addresses?.FirstOrDefault(c => c?.IsSelected ?? false);

            if (Addresses != null && Addresses.Any() && selecteAddress == null)
                Addresses[0].IsSelected = true;
        }

        private SelectableAddressViewModel BuildAddress(AddressModel model)
        {
            // Changes the shared AddressModel in place, so every holder of the model sees the
            // refreshed IsDefault flag.
            model.IsDefault = SharedPreferences.DefaultAddressId == model.Id;
            return new SelectableAddressViewModel
            {
                IsSelected = _selectedAddress.Id == model.Id,
                Address = model
            };
        }

    }
}
