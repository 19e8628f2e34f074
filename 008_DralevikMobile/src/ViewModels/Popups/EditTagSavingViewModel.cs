/*
 * Drives a popup where the user picks which of their lists to save a tag to, and a notify option.
 * OnAppearing fills Items from the list service. A shared "create new" row is put at index 0
 * through the IsEntryVisible getter whenever the name entry is hidden and loading is over. Tapping
 * a list toggles both its IsSelected flag and its id in SelectedIds, while tapping the create row
 * swaps it for the name entry. Submitting a name either reselects an existing list with that name
 * or asks the service to create one and selects it.
 */
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items.Selectable;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Xamarin.Forms;
using Dralevik.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Specialized;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class EditTagSavingViewModel : BasePopupViewModel<PopupResult>
    {
        /// <summary>
        /// The service is looked up from the container each time this property is read.
        /// </summary>
        private IListService ListsService => DependencyService.Container.Resolve<IListService>();

        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        /// <summary>
        /// One instance serves as the "create new" row for the whole popup. It is removed from
        /// Items when the entry opens and later reinserted at index 0, and Contains checks on this
        /// reference keep it from appearing twice.
        /// </summary>
        private readonly ExtensionListSelectableItemViewModel _createItem = new ExtensionListSelectableItemViewModel(true)
        {
            Text = AppResources.CreateNew
        };

        private Collections.ObservableRangeCollection<ExtensionListSelectableItemViewModel> _items;

        /// <summary>
        /// The new list name must be non-empty and at most 255 characters before
        /// CreateNewListCommand calls the service.
        /// </summary>
        private ValidatableObject<string> _listName = new ValidatableObject<string>
        {
           Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MaxNumberOfCharactersRule(255)
            }
        };

        private bool _isLoading;

        private bool _isEntryVisible;

        private bool _isVisibleNewListCreated;

        private bool _isCollectionVisible;

        private SelectableDataViewModel<string> _selectedNotifyOption;

        private ICommand _createNewListCommand;

        private ICommand _selectCommand;

        private ICommand _manageListsCommand;

        private ICommand _selectNotifyWhenCommand;

        public ICommand CreateNewListCommand => _createNewListCommand ?? (_createNewListCommand = new AsyncCommand(OnCreateNewListCommand));

        public ICommand SelectCommand => _selectCommand ?? (_selectCommand = new Command<ExtensionListSelectableItemViewModel>(OnSelectCommand));

        public ICommand ManageListsCommand => _manageListsCommand ?? (_manageListsCommand = new AsyncCommand(OnManageListsCommand));

        public ICommand SelectNotifyWhenCommand => _selectNotifyWhenCommand ?? (_selectNotifyWhenCommand = new Command<SelectableDataViewModel<string>>(OnSelectNotifyWhenCommand));

        public TagPropertiesRequestModel NotifyWhenOption
        {
            get
            {
                // Stays null until a notify option is tapped; after that, each read wraps the
                // chosen option's Data as the second argument of a new request model.
                return _selectedNotifyOption == null ? null
                    : new TagPropertiesRequestModel(null, _selectedNotifyOption.Data);
            }
        }

        public List<SelectableDataViewModel<string>> NotifyItems { get; }

        public bool IsEntryVisible
        {
            get
            {
                // Reading this property has a side effect: when the entry is hidden and loading
                // has ended, it puts the create row back into Items, so a binding that re-reads it
                // after a change notification restores the row.
                InsertButtonIfNeeded();
                return _isEntryVisible;
            }
            set
            {
                SetField(ref _isEntryVisible, value);
                // Hiding the entry wipes the typed name and clears any error, so the entry starts
                // blank and valid the next time it opens.
                if (!value)
                {
                    ListName.Clear();
                    ListName.IsValid = true;
                }

                // IsCollectionVisible depends on the entry flag, so its bindings must be told to
                // re-read.
                OnPropertyChanged(nameof(IsCollectionVisible));
            }
        }

        public bool IsVisibleNewListCreated
        {
            get => _isVisibleNewListCreated;
            set
            {
                SetField(ref _isVisibleNewListCreated, value);
            }
        }

        public bool IsCollectionVisible
        {
            // The list is hidden whenever the name entry is shown, even if the collection was
            // marked visible.
            get => _isCollectionVisible && !_isEntryVisible;
            set => SetField(ref _isCollectionVisible, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetField(ref _isLoading, value);
                // Raising IsEntryVisible makes bound views call its getter, which is how the
                // create row appears once loading ends.
                OnPropertyChanged(nameof(IsEntryVisible));
            }
        }

        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        public Collections.ObservableRangeCollection<ExtensionListSelectableItemViewModel> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public List<int> SelectedIds { get; private set; }

        public EditTagSavingViewModel()
        {
            NotifyItems = TagHelper.GetNotifyOptions();
            SelectedIds = new List<int>();

            Items = new Collections.ObservableRangeCollection<ExtensionListSelectableItemViewModel>();
        }

        /// <summary>
        /// Runs as async void, so exceptions do not reach a caller. If the response or its Lists is
        /// null, nothing is added, yet the collection is still shown and the create row can still
        /// be inserted when IsLoading turns false.
        /// </summary>
        public override async void OnAppearing()
        {
            IsLoading = true;
            var listsResponse = await ListsService.GetListsAsync();
            if (listsResponse?.Lists != null)
            {
                Items.AddRange(listsResponse.Lists.Select(l => new ExtensionListSelectableItemViewModel(l,false)
                {
                    Id = l.Id,
                    Text = l.Name
                }), NotifyCollectionChangedAction.Add);
            }
            IsCollectionVisible = true;
            IsLoading = false;
        }

        public override void OnDisappearing()
        {

        }

        private void InsertButtonIfNeeded()
        {
            // The create row is added only when the entry is closed, no request is in progress and
            // the row is not already present.
            if (!_isEntryVisible && !IsLoading && !Items.Contains(_createItem))
            {
                Items.Insert(0, _createItem);
                _createItem.IsVisible = true;
            }
        }

        /// <summary>
        /// Single choice: options are compared by reference, so only the tapped one ends up
        /// selected and every other one is cleared. The argument must not be null, since its Data
        /// is read first.
        /// </summary>
        private void OnSelectNotifyWhenCommand(SelectableDataViewModel<string> selected)
        {
            TrackClickEvent(selected.Data);
            _selectedNotifyOption = selected;
            foreach (var option in NotifyItems)
            {
                option.IsSelected = option == selected;
            }
        }

        private void OnSelectCommand(ExtensionListSelectableItemViewModel selected)
        {
            // The create row is not a real list: tapping it opens the name entry and removes the
            // row instead of toggling a selection.
            if (selected.IsDefault)
            {
                IsEntryVisible = true;
                Items.Remove(selected);
                selected.IsVisible = false;
                return;
            }
            TrackClickEvent("list", new Dictionary<string, string> { { "list", selected.Text } });
            // The item's flag and SelectedIds are flipped together so they stay in step.
            selected.IsSelected = !selected.IsSelected;
            AddOrRemoveSelectedId(selected.Id);
        }

        /// <summary>
        /// Toggles membership: with SelectedIds [3], id 3 gives [] and id 5 gives [3, 5].
        /// </summary>
        private void AddOrRemoveSelectedId(int id)
        {
            if (SelectedIds.Contains(id))
            {
                SelectedIds.Remove(id);
                return;
            }
            SelectedIds.Add(id);
        }

        /// <summary>
        /// Switches to the profile tab's list management view synchronously and returns a finished
        /// task to fit AsyncCommand.
        /// </summary>
        private Task OnManageListsCommand()
        {
            TrackClickEvent("manage_lists");
            TabbedPageHelper.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ManageLists);
            return Task.CompletedTask;
        }

        private async Task OnCreateNewListCommand()
        {
            TrackClickEvent("create_new_list");
            // Any earlier error is cleared before validating again.
            ListName.IsValid = true;
            // Validation runs only while the entry is open; otherwise the else branch just makes
            // sure the create row is back.
            if (IsEntryVisible && _listName.Validate())
            {
                // The typed value is trimmed, and both sides are lowercased, so typing " Work "
                // finds an existing list named "work".
                var oldList = Items.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));
                if (oldList != null)
                {
                    Items.Remove(oldList);
                    // The match goes just below the "create new" row, or first if that row is
                    // absent; the row is restored by the hidden entry's getter path.
                    Items.Insert(Items.Contains(_createItem) ? 1 : 0, oldList);
                    ListName.Value = string.Empty;
                    IsEntryVisible = false;
                    oldList.IsSelected = true;
                    // The guard matters because AddOrRemoveSelectedId toggles: calling it for an
                    // id that is already selected would remove it.
                    if (!SelectedIds.Contains(oldList.Id))
                    {
                        AddOrRemoveSelectedId(oldList.Id);
                    }
                    return;
                }
                await TryToCreateNewList();
            }
            else
            {
                InsertButtonIfNeeded();
            }
        }
        private async Task TryToCreateNewList()
        {
            // IsLoading brackets the request, and setting it back to false re-raises
            // IsEntryVisible.
            IsLoading = true;
            var createListResponse = await ListsService.CreateListAsync(ListName.Value);
            IsLoading = false;

            // A null response, or one with neither data nor errors, changes nothing beyond
            // clearing the loading flag, and the entry stays open.
            if (createListResponse?.Data != null)
            {
                ListName.Value = string.Empty;
                IsEntryVisible = false;
                IsVisibleNewListCreated = true;
                // The new list goes just under the create row, already selected; its id is added
                // to SelectedIds below.
                Items.Insert(Items.Contains(_createItem) ? 1 : 0, new ExtensionListSelectableItemViewModel(new ListModel
                {
                    Id = createListResponse.Data.Id,
                    Name = createListResponse.Data.Name
                }, false)
                {
                    Id = createListResponse.Data.Id,
                    Text = createListResponse.Data.Name,
                    IsSelected = true
                });
                // The timer's callback hides the "created" banner again after the 3000 value
                // passed to it.
                new DralevikTimer(c => { IsVisibleNewListCreated = false; }, 3000);
                // A freshly created id is not yet in SelectedIds, so the toggle adds it.
                AddOrRemoveSelectedId(createListResponse.Data.Id);
            }
            else if (createListResponse?.Errors?.Any() == true)
            {
                // A 422 status, or no status at all, shows a generic error; any other status is
                // read as a name clash. For example, status 400 shows
                // ListAlreadyExistsWithThatName.
                ListName.Error = ((int?)createListResponse.StatusCode ?? 422) == 422
                    ? AppResources.SomethingWentWrong
                    : AppResources.ListAlreadyExistsWithThatName;
                ListName.IsValid = false;
            }
        }
    }
}
