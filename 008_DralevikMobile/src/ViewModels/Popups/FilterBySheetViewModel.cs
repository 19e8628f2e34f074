/*
 * Backs the filter sheet. On appearing it loads the user's lists, brands and retailers from the
 * list service, wraps each one in a selectable item pre-selected from the settings it was given,
 * and keeps these full sets in private fields. The bound collections are rebuilt as filtered views
 * of the same item objects whenever the search runs, so a selection survives searching. The
 * selection-dependent flags are raised by hand after each change, and FilterSettings is computed
 * from the full sets on every read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    /// <summary>
    /// Filter sheet of My Items: the user's lists, brands and retailers, each selectable. Apply
    /// closes with Ok, and FilterSettings then holds the selection; the lists can also be shared,
    /// edited and removed from here.
    /// </summary>
    public class FilterBySheetViewModel : BasePopupViewModel<PopupResult>
    {
        #region Fields

        /// <summary>
        /// The starting selection. It is never null, because the constructor substitutes an empty
        /// model, and it is read only when the sets are loaded.
        /// </summary>
        private readonly FilterSettingsModel _initialSettings;
        /// <summary>
        /// These are the full sets from the server. The bound collections below hold the same
        /// instances filtered by the search, so selecting in a filtered view also updates these.
        /// </summary>
        private List<ExtendedSelectableItemViewModel<ListModel>> _allLists = new List<ExtendedSelectableItemViewModel<ListModel>>();
        private List<ExtendedSelectableItemViewModel<string>> _allBrands = new List<ExtendedSelectableItemViewModel<string>>();
        private List<ExtendedSelectableItemViewModel<RetailerModel>> _allRetailers = new List<ExtendedSelectableItemViewModel<RetailerModel>>();
        private ObservableCollection<ExtendedSelectableItemViewModel<ListModel>> _myLists;
        private ObservableCollection<ExtendedSelectableItemViewModel<string>> _brands;
        private ObservableCollection<ExtendedSelectableItemViewModel<RetailerModel>> _retailers;
        private string _searchText;
        private bool _isLoading;

        private ICommand _searchListsCommand;
        private ICommand _resetFiltersCommand;
        private ICommand _selectListCommand;
        private ICommand _selectBrandCommand;
        private ICommand _selectRetailerCommand;
        private ICommand _shareListCommand;
        private ICommand _editListCommand;
        private ICommand _removeListCommand;

        #endregion

        #region Services

        private IListService ListService => DependencyService.Container.Resolve<IListService>();

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();

        private ISocialSharingService SocialSharingService => DependencyService.Container.Resolve<ISocialSharingService>();

        #endregion

        #region Properties

        public ObservableCollection<ExtendedSelectableItemViewModel<ListModel>> MyLists
        {
            get => _myLists;
            set => SetField(ref _myLists, value);
        }

        public ObservableCollection<ExtendedSelectableItemViewModel<string>> Brands
        {
            get => _brands;
            set => SetField(ref _brands, value);
        }

        public ObservableCollection<ExtendedSelectableItemViewModel<RetailerModel>> Retailers
        {
            get => _retailers;
            set => SetField(ref _retailers, value);
        }

        public string SearchText
        {
            get => _searchText;
            set => SetField(ref _searchText, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        /// <summary>
        /// Computed from the full sets, not the visible ones, so selected items hidden by the
        /// search still count. These getters never notify by themselves and rely on
        /// RaiseSelectionChanged.
        /// </summary>
        public bool IsAnyFiltersSelected => _allLists.Any(l => l.IsSelected) || _allBrands.Any(b => b.IsSelected) || _allRetailers.Any(r => r.IsSelected);

        public bool IsSelectedAnyLists => _allLists.Any(l => l.IsSelected);

        /// <summary>
        /// Share and edit act on a single list, and this is true only when exactly one list is
        /// selected.
        /// </summary>
        public bool IsSelectedOneList => _allLists.Count(l => l.IsSelected) == 1;

        /// <summary>
        /// The selection as it stands; read it after the sheet closed with Ok.
        /// </summary>
        public FilterSettingsModel FilterSettings
        {
            get
            {
                // Each read builds a new model. The selected lists are materialized once, so
                // ListIds and ListsUrls line up index by index.
                var selectedLists = _allLists.Where(l => l.IsSelected).ToList();
                return new FilterSettingsModel
                {
                    ListIds = selectedLists.Select(l => l.Model.Id).ToArray(),
                    ListsUrls = selectedLists.Select(l => l.Model.ShortenUrl).ToArray(),
                    BrandNames = _allBrands.Where(b => b.IsSelected).Select(b => b.Model).ToArray(),
                    RetailerIds = _allRetailers.Where(r => r.IsSelected).Select(r => r.Model.Id).ToArray()
                };
            }
        }

        /// <summary>
        /// The search runs only when this command fires; changing SearchText alone does not
        /// refilter.
        /// </summary>
        public ICommand SearchListsCommand => _searchListsCommand ??= new Command(ApplySearch);

        public ICommand ResetFiltersCommand => _resetFiltersCommand ??= new Command(OnResetFiltersCommand);

        /// <summary>
        /// All three select commands share one handler through the non-generic base item type.
        /// </summary>
        public ICommand SelectListCommand => _selectListCommand ??= new Command<ExtendedSelectableItemViewModel<ListModel>>(OnSelectItemCommand);

        public ICommand SelectBrandCommand => _selectBrandCommand ??= new Command<ExtendedSelectableItemViewModel<string>>(OnSelectItemCommand);

        public ICommand SelectRetailerCommand => _selectRetailerCommand ??= new Command<ExtendedSelectableItemViewModel<RetailerModel>>(OnSelectItemCommand);

        public ICommand ShareListCommand => _shareListCommand ??= new AsyncCommand(OnShareListCommandAsync);

        public ICommand EditListCommand => _editListCommand ??= new AsyncCommand(OnEditListCommandAsync);

        public ICommand RemoveListCommand => _removeListCommand ??= new AsyncCommand(OnRemoveListCommandAsync);

        #endregion

        #region Constructors

        /// <summary>
        /// The current filter of the tab is shown as the starting selection.
        /// </summary>
        public FilterBySheetViewModel(FilterSettingsModel currentSettings = null)
        {
            PageName = "filter_by";
            _initialSettings = currentSettings ?? new FilterSettingsModel();
            MyLists = new ObservableCollection<ExtendedSelectableItemViewModel<ListModel>>();
            Brands = new ObservableCollection<ExtendedSelectableItemViewModel<string>>();
            Retailers = new ObservableCollection<ExtendedSelectableItemViewModel<RetailerModel>>();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The load is started from an async void override and continues after OnAppearing returns.
        /// Each appearance reloads the sets and takes the selection again from the initial
        /// settings.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            await LoadFilterParamsAsync();
        }

        #endregion

        #region Methods

        private async Task LoadFilterParamsAsync()
        {
            IsLoading = true;
            var response = await ListService.GetFilterParamsAsync();
            // Cleared before the null check, so a failed load does not leave the loading state on.
            IsLoading = false;

            var filterParams = response?.Data;
            // A failed or empty response keeps the previous sets and visible collections
            // unchanged.
            if (filterParams == null)
            {
                return;
            }

            _allLists = (filterParams.Lists ?? new List<ListModel>())
                .Select(l => new ExtendedSelectableItemViewModel<ListModel>(l, l.Name) { Id = l.Id, IsSelected = _initialSettings.ListIds.Contains(l.Id) })
                .ToList();
            // Null and empty brand names are dropped. Brands have no id, so they are pre-selected
            // and reported by name.
            _allBrands = (filterParams.Brands ?? new List<string>())
                .Where(b => !string.IsNullOrEmpty(b))
                .Select(b => new ExtendedSelectableItemViewModel<string>(b, b) { IsSelected = _initialSettings.BrandNames.Contains(b) })
                .ToList();
            _allRetailers = (filterParams.Retailers ?? new List<RetailerModel>())
                .Select(r => new ExtendedSelectableItemViewModel<RetailerModel>(r, r.Name) { Id = r.Id, IsSelected = _initialSettings.RetailerIds.Contains(r.Id) })
                .ToList();

            // The current search text is reapplied so that the fresh items respect it.
            ApplySearch();
            RaiseSelectionChanged();
        }

        /// <summary>
        /// The search text narrows all three sections at once; the match ignores case.
        /// </summary>
        private void ApplySearch()
        {
            // The text is trimmed, and a blank text matches everything. Example: " shoe " matches
            // "Shoes" and "SHOE BOX" but not "Bags".
            var text = SearchText?.Trim();

            bool Matches(string value) => string.IsNullOrEmpty(text) || (value?.IndexOf(text, System.StringComparison.OrdinalIgnoreCase) ?? -1) >= 0;

            MyLists = new ObservableCollection<ExtendedSelectableItemViewModel<ListModel>>(_allLists.Where(l => Matches(l.Text)));
            Brands = new ObservableCollection<ExtendedSelectableItemViewModel<string>>(_allBrands.Where(b => Matches(b.Text)));
            Retailers = new ObservableCollection<ExtendedSelectableItemViewModel<RetailerModel>>(_allRetailers.Where(r => Matches(r.Text)));
        }

        /// <summary>
        /// The row's check box has already flipped IsSelected when this runs, so only the states
        /// that depend on the selection are raised.
        /// </summary>
        private void OnSelectItemCommand(ExtendedSelectableItemViewModel item)
        {
            RaiseSelectionChanged();
        }

        private void OnResetFiltersCommand()
        {
            TrackClickEvent("reset_filters");

            // Cast lifts the list items to the non-generic base, so all three sets go through one
            // loop, including items hidden by the search.
            foreach (var item in _allLists.Cast<ExtendedSelectableItemViewModel>().Concat(_allBrands).Concat(_allRetailers))
            {
                item.IsSelected = false;
            }

            RaiseSelectionChanged();
        }

        private Task OnShareListCommandAsync()
        {
            // Taken from the full set, so a selected list that the search hides is still shared.
            // The one-list check stops the action when several lists are selected.
            var list = _allLists.FirstOrDefault(l => l.IsSelected)?.Model;
            if (list == null || !IsSelectedOneList)
            {
                return Task.CompletedTask;
            }

            TrackClickEvent("share_list");
            // The list name also serves as the share text when the list has no description.
            return SocialSharingService.ShareAsync(list.Name, list.Description ?? list.Name, list.ShortenUrl);
        }

        private async Task OnEditListCommandAsync()
        {
            var list = _allLists.FirstOrDefault(l => l.IsSelected)?.Model;
            if (list == null || !IsSelectedOneList)
            {
                return;
            }

            TrackClickEvent("edit_list");
            // The sheet closes first, so the edit page is not covered by it.
            ClosePopup(PopupResult.Close);
            await NavigationService.NavigateToAsync(new EditListItemViewModel(list));
        }

        private async Task OnRemoveListCommandAsync()
        {
            // Every selected list is removed, including lists hidden by the current search.
            var selectedLists = _allLists.Where(l => l.IsSelected).ToList();
            if (!selectedLists.Any())
            {
                return;
            }

            TrackClickEvent("remove_list");
            var confirmation = await DialogService.ShowPopup<PopupResult, DoubleButtonsPopupViewModel>(new DoubleButtonsPopupViewModel
            {
                Message = AppResources.MainMyItemsDeleteListMessage,
                OkButtonText = AppResources.Delete,
                CancelButtonText = AppResources.Cancel,
                PageName = "remove_list"
            });

            // Any result other than Ok cancels the removal.
            if (confirmation != PopupResult.Ok)
            {
                return;
            }

            IsLoading = true;
            var isDeleted = await ListService.DeleteListsAsync(selectedLists.Select(l => l.Model.Id));
            IsLoading = false;

            if (isDeleted)
            {
                // The removed items are dropped locally only after the service confirms. Brands
                // and retailers stay as they were.
                _allLists = _allLists.Except(selectedLists).ToList();
                ApplySearch();
                RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Needed because the flags are computed getters with no backing field. It is called after
        /// every selection change or change to the sets.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            OnPropertyChanged(nameof(IsAnyFiltersSelected));
            OnPropertyChanged(nameof(IsSelectedAnyLists));
            OnPropertyChanged(nameof(IsSelectedOneList));
        }

        #endregion
    }
}
