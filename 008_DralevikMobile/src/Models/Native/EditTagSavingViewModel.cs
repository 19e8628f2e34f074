/*
 * Backs a sheet for choosing which of the user's lists an item is saved to, creating a new list,
 * and choosing a notify threshold. Initialize fills Items from IListService. A single "create new"
 * row is kept at index 0 whenever the name entry is hidden and nothing is loading; the
 * IsEntryVisible getter and OnCreateNewListCommand put it back. Tapping that row swaps it for the
 * name entry. Creating a list either moves an existing list whose name matches, ignoring case, to
 * the top, or calls CreateListAsync and inserts the new list already selected.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items.Selectable;
using Xamarin.Forms;

#endregion

namespace Dralevik.Mobile.Models.Native
{
    public class EditTagSavingViewModel : ExtendedBindableObject
    {
        /// <summary>
        /// One shared instance, so Items.Contains and Items.Remove find this row by reference.
        /// </summary>
        private readonly ExtensionListSelectableItemViewModel _createItem = new ExtensionListSelectableItemViewModel(true) { Text = AppResources.CreateNew };
        
        private readonly IListService _listService;
        private readonly IApplicationLauncher _applicationLauncher;

        private bool _isLoading;
        private bool _isEntryVisible;
        private bool _isVisibleNewListCreated;
        private bool _isAddTolistButtonVisible;

        private ICommand _createNewListCommand;
        private ICommand _selectCommand;
        private ICommand _manageListsCommand;
        private ICommand _selectNotifyWhenCommand;
        private ObservableRangeCollection<ExtensionListSelectableItemViewModel> _items;

        private ValidatableObject<string> _listName;
        /// <summary>
        /// Set only by OnSelectNotifyWhenCommand, so it stays null until the user taps an option,
        /// even though the first NotifyItems entry starts selected.
        /// </summary>
        public SelectableDataViewModel<string> SelectedNotifyOption;

        public ICommand CreateNewListCommand => _createNewListCommand ?? (_createNewListCommand = new AsyncCommand(OnCreateNewListCommand));
        public ICommand SelectCommand => _selectCommand ?? (_selectCommand = new Command<ExtensionListSelectableItemViewModel>(OnSelectCommand));
        public ICommand ManageListsCommand => _manageListsCommand ?? (_manageListsCommand = new AsyncCommand(OnManageListsCommand));
        public ICommand SelectNotifyWhenCommand => _selectNotifyWhenCommand ?? (_selectNotifyWhenCommand = new Command<SelectableDataViewModel<string>>(OnSelectNotifyWhenCommand));

        public List<SelectableDataViewModel<string>> NotifyItems => _notifyItems;
        /// <summary>
        /// Three fixed options whose Data values are "any", "25" and "50"; 25 and 50 are formatted
        /// into AppResources.Percentage for display.
        /// </summary>
        private List<SelectableDataViewModel<string>> _notifyItems = new List<SelectableDataViewModel<string>>()
        {
            new SelectableDataViewModel<string> { IsSelected = true, Text = AppResources.AnyAmount, Data = "any" },
            new SelectableDataViewModel<string> { Text = string.Format(AppResources.Percentage, 25), Data = "25" },
            new SelectableDataViewModel<string> { Text = string.Format(AppResources.Percentage, 50), Data = "50" }
        };

        public ObservableRangeCollection<ExtensionListSelectableItemViewModel> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public bool IsAddTolistButtonVisible
        {
            get => _isAddTolistButtonVisible;
            set => SetField(ref _isAddTolistButtonVisible, value);
        }

        public bool IsEntryVisible
        {
            // Reading this property has a side effect: each read, including one by a binding, may
            // insert the create row.
            get
            {
                InsertButtonIfNeeded();
                return _isEntryVisible;
            }
            set
            {
                SetField(ref _isEntryVisible, value);
                // Hiding the entry clears the typed name and resets validity, so an old error is
                // not shown the next time the entry opens.
                if (!value)
                {
                    ListName.Clear();
                    ListName.IsValid = true;
                }
            }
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
                // Raising IsEntryVisible makes bindings re-read its getter, which adds the create
                // row once loading ends while the entry is hidden.
                OnPropertyChanged(nameof(IsEntryVisible));
            }
        }

        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        public EditTagSavingViewModel(IListService listService,
                                      IApplicationLauncher applicationLauncher)
        {
            PageName = "edit_item";

            _applicationLauncher = applicationLauncher;
            _listService = listService;

            Items = new ObservableRangeCollection<ExtensionListSelectableItemViewModel>();

            _listName = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MaxNumberOfCharactersRule(255)
                }
            };
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. Lists are appended to Items rather than
        /// replacing them, so a second call adds them again. Any exception is written to the
        /// console and loading is cleared.
        /// </summary>
        public async void Initialize()
        {
            try
            {
                IsLoading = true;
                var model = await _listService.GetListsAsync();
                // A null model, null Lists or an empty result leaves Items unchanged.
                if (model?.Lists?.Any() == true)
                    Items.AddRange(model.Lists.Select(listModel => new ExtensionListSelectableItemViewModel(listModel) { Text = listModel.Name, Id = listModel.Id }).ToList());

                IsLoading = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                IsLoading = false;
            }
        }

        private void OnSelectNotifyWhenCommand(SelectableDataViewModel<string> selected)
        {
            TrackClickEvent(selected.Data);
            SelectedNotifyOption = selected;
            // Radio-style selection: only the tapped instance, compared by reference, ends up
            // selected.
            foreach (var mReason in NotifyItems)
                mReason.IsSelected = mReason == selected;
        }

        private void OnSelectCommand(ExtensionListSelectableItemViewModel selected)
        {
            // Tapping the create row opens the entry and removes the row. While the entry is
            // visible, InsertButtonIfNeeded will not add the row back.
            if (selected.IsDefault)
            {
                IsEntryVisible = IsAddTolistButtonVisible = true;
                Items.Remove(selected);
                selected.IsVisible = false;
                return;
            }
            
            TrackClickEvent("list", new Dictionary<string, string>{{"list", selected.Text}});

            // Ordinary lists toggle independently, so several can be selected at once.
            selected.IsSelected = !selected.IsSelected;
        }

        private void InsertButtonIfNeeded()
        {
            // All three guards are needed because the IsEntryVisible getter runs on every read;
            // without the Contains check, each read would add another create row.
            if (!_isEntryVisible && !IsLoading && !Items.Contains(_createItem))
            {
                Items.Insert(0, _createItem);
                _createItem.IsVisible = true;
            }
        }

        private Task OnManageListsCommand()
        {
            TrackClickEvent("manage_lists");
            return _applicationLauncher.OpenAppAsync("com.dralevik", "https://www.listapp.example", "karma://profile/manage-lists");
        }

        private async Task OnCreateNewListCommand()
        {
            TrackClickEvent("create_new_list");

            IsAddTolistButtonVisible = false;
            ListName.IsValid = true;
            
            // When the entry is hidden or the name fails validation (empty, or over 255
            // characters), control falls to the else branch, which only restores the create row.
            if (IsEntryVisible && _listName.Validate())
            {
                // The match is trimmed and case-insensitive: typing " Gifts " finds an existing
                // list whose text is "gifts".
                var extensionListViewModel = Items.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));

                if (extensionListViewModel != null)
                {
                    Items.Remove(extensionListViewModel);
                    // Index 1 keeps the create row at the top when it is present; otherwise the
                    // list goes to index 0.
                    Items.Insert(Items.Contains(_createItem) ? 1 : 0, extensionListViewModel);
                    ListName.Value = string.Empty;
                    IsEntryVisible = false;
                    extensionListViewModel.IsSelected = true;
                }
                else
                    await TryToCreateNewList();
            }
            else
                InsertButtonIfNeeded();
        }

        private async Task TryToCreateNewList()
        {
            IsLoading = true;
            var response = await _listService.CreateListAsync(ListName.Value);
            IsLoading = false;

            // A non-null Data counts as success. The new list goes under the create row, already
            // selected, and the confirmation flag is raised.
            if (response?.Data != null)
            {
                ListName.Value = string.Empty;
                IsVisibleNewListCreated = true;
                IsEntryVisible = false;
                Items.Insert(Items.Contains(_createItem) ? 1 : 0, new ExtensionListSelectableItemViewModel(new ListModel { Name = response.Data.Name, Id = response.Data.Id }) { Id = response.Data.Id, Text = response.Data.Name, IsSelected = true });

                // The callback passed to DralevikTimer clears the confirmation flag, with 3000 as
                // the timer argument.
                new DralevikTimer(c => IsVisibleNewListCreated = false, 3000);
            }
            else if (response?.Errors?.Any() == true)
            {
                ListName.Error = response?.StatusCode == (System.Net.HttpStatusCode)422 ? AppResources.ListAlreadyExistsWithThatName : AppResources.SomethingWentWrong;
                ListName.IsValid = false;
            }
        }
    }
}
