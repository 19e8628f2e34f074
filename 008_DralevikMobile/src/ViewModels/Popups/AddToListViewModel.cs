/*
 * Drives a popup where the user picks one or more saved lists or types a name for a new one.
 * OnAppearing loads the existing lists into Items. A shared create row is put at index 0 whenever
 * the name entry is hidden and loading has ended, and reading IsEntryVisible is what triggers that
 * insert. Picking a list toggles its id in SelectedIds, which also sets the button label. Creating
 * a name reuses a list whose name matches, or else calls the service; on success it inserts and
 * selects the new list and briefly raises a confirmation flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items.Selectable;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AddToListViewModel : BasePopupViewModel<PopupResult>
    {
        /// <summary>
        /// Serves both as the fallback when a response has no status code and as the code that
        /// picks the generic error message.
        /// </summary>
        private const int UnprocessableEntityStatusCode = 422;

        /// <summary>
        /// One shared instance. Items.Contains checks against it decide whether it is re-added and
        /// where new or matched lists are placed.
        /// </summary>
        private readonly ExtensionListSelectableItemViewModel _createItem = new ExtensionListSelectableItemViewModel(true)
        {
            Text = AppResources.CreateNew,

        };

        /// <summary>
        /// The service is resolved from the container on each access; no instance is stored.
        /// </summary>
        private IListService ListsService => DependencyService.Container.Resolve<IListService>();
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        private ObservableRangeCollection<ExtensionListSelectableItemViewModel> _items;
        private bool _isLoading = true;
        private bool _isAddTolistButtonVisible;
        private bool _isEntryVisible;
        private bool _isVisibleNewListCreated;
        private string _buttonText = AppResources.SaveToList;
        /// <summary>
        /// A list name must be non-empty and at most 255 characters.
        /// </summary>
        private ValidatableObject<string> _listName = new ValidatableObject<string>
        {
            Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MaxNumberOfCharactersRule(255)
            }
        };

        private ICommand _createNewListCommand;
        private ICommand _selectCommand;
        private ICommand _manageListsCommand;

        public ICommand CreateNewListCommand => _createNewListCommand ?? (_createNewListCommand = new AsyncCommand(OnCreateNewListCommand));

        public ICommand SelectCommand => _selectCommand ?? (_selectCommand = new Command<ExtensionListSelectableItemViewModel>(OnSelectCommand));

        public ICommand ManageListsCommand => _manageListsCommand ?? (_manageListsCommand = new AsyncCommand(OnManageListsCommand));

        /// <summary>
        /// Ids of the chosen lists in the order they were picked. AddOrRemoveSelectedId toggles
        /// them, and SelectedItems reads them.
        /// </summary>
        public List<int> SelectedIds { get; private set; } = new List<int>();

        public bool IsAddTolistButtonVisible
        {
            get => _isAddTolistButtonVisible;
            set => SetField(ref _isAddTolistButtonVisible, value);
        }

        public bool IsEntryVisible
        {
            get
            {
                // Reading this property, for example from a binding, can insert the create row as
                // a side effect.
                InsertButtonIfNeeded();

                return _isEntryVisible;
            }
            set => SetField(ref _isEntryVisible, value);
        }

        public bool IsVisibleNewListCreated
        {
            get => _isVisibleNewListCreated;
            set => SetField(ref _isVisibleNewListCreated, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetField(ref _isLoading, value);

                // Raising IsEntryVisible makes bindings read it again, which lets the create row
                // appear once loading ends.
                OnPropertyChanged(nameof(IsEntryVisible));
            }
        }

        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetField(ref _buttonText, value);
        }

        public ObservableRangeCollection<ExtensionListSelectableItemViewModel> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        /// <summary>
        /// Rebuilt on every access and returned in Items order, not in selection order.
        /// </summary>
        public List<ExtensionListSelectableItemViewModel> SelectedItems => Items.Where(o => SelectedIds.Contains(o.Id)).ToList();

        public AddToListViewModel()
        {
            Items = new ObservableRangeCollection<ExtensionListSelectableItemViewModel>();
        }

        public override async void OnAppearing()
        {
            // IsLoading starts out true, and this raises it again before the service call.
            IsLoading = true;

            var response = await ListsService.GetListsAsync();

            // A null response or null Lists leaves Items unchanged, but loading is still cleared.
            if (response?.Lists != null)
            {
                Items.AddRange(response.Lists.Select(l => new ExtensionListSelectableItemViewModel()
                {
                    Id = l.Id,
                    Text = l.Name
                }), NotifyCollectionChangedAction.Add);
            }

            IsLoading = false;
        }

        public override void OnDisappearing()
        {
        }

        private void InsertButtonIfNeeded()
        {
            // The row is inserted only when the entry is hidden, loading has finished and the row
            // is not already in Items.
            if (!_isEntryVisible && !IsLoading && !Items.Contains(_createItem))
            {
                Items.Insert(0, _createItem);
                _createItem.IsVisible = true;
            }
        }

        private void OnSelectCommand(ExtensionListSelectableItemViewModel selected)
        {
            // An item with IsDefault set is not toggled. It opens the name entry, and the item is
            // taken out of Items and hidden.
            if (selected.IsDefault)
            {
                IsEntryVisible = true;
                Items.Remove(selected);
                selected.IsVisible = false;
            }
            else
            {
                // A click is tracked whether the item is being selected or deselected.
                TrackClickEvent("list", new Dictionary<string, string>
                        {
                            {"list", selected.Text}
                        });

                selected.IsSelected = !selected.IsSelected;
                AddOrRemoveSelectedId(selected.Id);
            }
        }

        private void AddOrRemoveSelectedId(int id)
        {
            if (SelectedIds.Contains(id))
            {
                SelectedIds.Remove(id);
            }
            else
            {
                SelectedIds.Add(id);
            }

            // Two or more ids use the plural label. Zero or one id uses the singular label.
            ButtonText = SelectedIds.Count > 1 ? AppResources.SaveToLists : AppResources.SaveToList;
        }

        private Task OnManageListsCommand()
        {
            // No navigation happens inside the popup; only the Profile tab's selection is changed.
            TrackClickEvent("manage_lists");

            TabbedPageHelper.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ManageLists);

            return Task.CompletedTask;
        }

        private async Task OnCreateNewListCommand()
        {
            TrackClickEvent("create_new_list");

            // Validity is reset first, so an earlier server error such as a duplicate name does
            // not stay shown.
            ListName.IsValid = true;

            // If the entry is hidden or the name fails its rules, the create row is restored and
            // nothing is created.
            if (IsEntryVisible && _listName.Validate())
            {
                // A case-insensitive match with an existing list selects that list instead of
                // creating a duplicate. The id is only added when it is not already selected.
                var similar = Items.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));

                if (similar != null)
                {
                    Items.Remove(similar);
                    // The list goes just under the create row when it is present, otherwise to the
                    // top.
                    Items.Insert(Items.Contains(_createItem) ? 1 : 0, similar);
                    ListName.Value = string.Empty;
                    IsEntryVisible = false;
                    similar.IsSelected = true;
                    if (!SelectedIds.Contains(similar.Id))
                    {
                        AddOrRemoveSelectedId(similar.Id);
                    }
                }
                else
                {
                    await TryToCreateNewList();
                }
            }
            else
            {
                // Reached on the first press, while the entry is still hidden, or when validation
                // fails.
                InsertButtonIfNeeded();
            }
        }

        private async Task TryToCreateNewList()
        {
            // Toggling IsLoading also re-notifies IsEntryVisible around the service call.
            IsLoading = true;

            var response = await ListsService.CreateListAsync(ListName.Value);

            IsLoading = false;

            // A returned list counts as success; it is placed just under the create row, or at the
            // top when the row is absent, and it is already marked selected.
            if (response?.Data != null)
            {
                ListName.Value = string.Empty;
                IsEntryVisible = false;
                IsVisibleNewListCreated = true;
                Items.Insert(Items.Contains(_createItem) ? 1 : 0, new ExtensionListSelectableItemViewModel()
                {
                    Id = response.Data.Id,
                    Text = response.Data.Name,
                    IsSelected = true
                });

                // The callback clears the confirmation flag once the timer fires; 3000 is passed
                // as its delay.
                new DralevikTimer((c) => { IsVisibleNewListCreated = false; }, 3000);
                AddOrRemoveSelectedId(response.Data.Id);
            }
            else if (response?.Errors?.Any() ?? false)
            {
                // A status of 422, or no status at all, shows the generic error. Any other status,
                // for example 409, shows the name-already-exists message.
                ListName.Error = ((int?)response.StatusCode ?? UnprocessableEntityStatusCode) == UnprocessableEntityStatusCode ? AppResources.SomethingWentWrong : AppResources.ListAlreadyExistsWithThatName;
                ListName.IsValid = false;
            }
        }
    }
}
