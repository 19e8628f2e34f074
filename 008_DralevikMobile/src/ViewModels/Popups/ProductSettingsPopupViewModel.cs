/*
 * Backs a popup that edits one tag: the lists it belongs to, and its favorite, fulfilled, mute and
 * notify-when settings. Local copies of those values come from the TagViewModel in the constructor
 * and in OnAppearing. The commands change only these copies, and OnUpdateCommand compares them
 * with the tag and sends just the differences together. It then closes the popup and shows an
 * "updated" toast. List membership is kept in SelectedIds, which OnAppearing fills from the tag's
 * list models and which taps or list creation change. While the name entry is hidden, Lists keeps
 * a create button at index 0, and new or matched lists go in at index 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Selectable;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class ProductSettingsPopupViewModel : BasePopupViewModel<PopupResult>
    {
        #region Fields

        /// <summary>
        /// Both services are resolved from the container on each access, not cached.
        /// </summary>
        private IListService ListsService => DependencyService.Container.Resolve<IListService>();
        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        private TagPropertyOptionModel _selectedNotifyOption;
        /// <summary>
        /// This one instance is inserted, removed and checked with Contains each time the create
        /// entry is shown or hidden.
        /// </summary>
        private ExtensionListSelectableItemViewModel _createButton = new ExtensionListSelectableItemViewModel(true) { Text = AppResources.CreateNew };

        public ObservableRangeCollection<ExtensionListSelectableItemViewModel> _lists = new ObservableRangeCollection<ExtensionListSelectableItemViewModel>();

        /// <summary>
        /// Starts true so the canExecute of CreateNewListCommand returns false until OnAppearing
        /// has finished loading.
        /// </summary>
        private bool _isLoading = true;
        private bool _isVisibleNewListCreated;
        private bool _isEntryVisible;
        private bool _isFavorite;
        private bool _isMuted;
        private bool _isFulfilled;

        /// <summary>
        /// Checked by the two rules below when OnCreateNewListCommand calls Validate; a failed
        /// check stops both the name match and the create request.
        /// </summary>
        private ValidatableObject<string> _listName = new ValidatableObject<string>
        {
            Validations =
            {
                new Validations.Rules.IsNotNullOrEmptyRule(),
                new Validations.Rules.MaxNumberOfCharactersRule(255)
            }
        };

        #region Command declarations

        private ICommand _createNewListCommand;
        private ICommand _selectListCommand;
        private ICommand _selectNotifyWhenCommand;
        private ICommand _updateCommand;
        private ICommand _changeFulfilledCommand;
        private ICommand _handleMuteNotificationsCommand;
        private ICommand _changeFavoriteCommand;

        #endregion

        #endregion

        #region Constructors

        public ProductSettingsPopupViewModel(TagViewModel tagViewModel)
        {
            Tag = tagViewModel;

            SelectedIds = new List<int>();

            // The selection state of these items is set in OnAppearing and then changed only by
            // OnSelectNotifyWhenCommand and IsMuted.
            NotifyItems = TagHelper.GetNotifyPropertyOptions();

            PageName = "edit_item";
            // These start from the tag; OnUpdateCommand compares them back to the tag to decide
            // which updates to send.
            IsFulfilled = Tag.IsFulfilled;
            IsFavorite = Tag.IsFavorite;
        }

        #endregion

        #region Public properties

        public List<int> SelectedIds { get; private set; }

        public ICommand CreateNewListCommand => _createNewListCommand ?? (_createNewListCommand = new AsyncCommand(
                    OnCreateNewListCommand, canExecute: () => !IsLoading));

        public ICommand SelectListCommand => _selectListCommand ??
                                             (_selectListCommand =
                                                 new Command<ExtensionListSelectableItemViewModel>(
                                                     OnSelectListCommand));

        public ICommand SelectNotifyWhenCommand => _selectNotifyWhenCommand ??
                                                   (_selectNotifyWhenCommand =
                                                       new Command<TagPropertyOptionModel>(OnSelectNotifyWhenCommand));

        public ICommand UpdateCommand => _updateCommand ?? (_updateCommand = new AsyncCommand(OnUpdateCommand));

        public ICommand HandleMuteNotificationsCommand => _handleMuteNotificationsCommand ??
                                                          (_handleMuteNotificationsCommand =
                                                              new Command(OnHandleMuteNotificationsCommand));

        public ICommand ChangeFavoriteCommand => _changeFavoriteCommand ?? (_changeFavoriteCommand =
                                                     new Command(OnChangeFavoriteCommand));

        public ICommand ChangeFulfilledCommand => _changeFulfilledCommand ?? (_changeFulfilledCommand =
                                                      new Command(OnChangeFulfilledCommand));

        #endregion

        #region Binding properties

        public TagViewModel Tag { get; set; }

        public List<TagPropertyOptionModel> NotifyItems { get; }

        public ObservableRangeCollection<ExtensionListSelectableItemViewModel> Lists
        {
            get => _lists;
            set => SetField(ref _lists, value);
        }

        public bool IsEntryVisible
        {
            get => _isEntryVisible;
            set
            {
                SetField(ref _isEntryVisible, value);

                // Hiding the entry puts the create button back at the top unless it is already
                // there. Showing the entry leaves Lists alone because OnSelectListCommand removes
                // the button itself.
                if (!value && !Lists.Contains(_createButton))
                {
                    Lists.Insert(0, _createButton);
                    // Only an empty name is cleared, so a typed but unsaved name survives hiding
                    // the entry.
                    if (string.IsNullOrEmpty(_listName.Value))
                    {
                        _listName.Clear();
                    }
                }
            }
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set => SetField(ref _isFavorite, value);
        }

        public bool IsMuted
        {
            get => _isMuted;
            set
            {
                // Runs only when SetField reports a change. Muting deselects and disables every
                // notify option, and unmuting re-enables them without restoring any selection.
                // _selectedNotifyOption is left as it was in both cases.
                if (SetField(ref _isMuted, value))
                {
                    foreach (var item in NotifyItems)
                    {
                        if (value)
                        {
                            item.IsEnabled = item.IsSelected = false;
                        }
                        else
                        {
                            item.IsEnabled = true;
                        }
                    }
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
            set => SetField(ref _isLoading, value);
        }

        public bool IsFulfilled
        {
            get => _isFulfilled;
            set => SetField(ref _isFulfilled, value);
        }

        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        #endregion


        #region Override methods

        public override async void OnAppearing()
        {
            IsLoading = true;

            foreach (var item in NotifyItems)
            {
                item.IsSelected = item.TagPropertyName == Tag.NotifyWhen;
            }

            // Set after the marks above, so a muted tag clears them again straight away.
            IsMuted = Tag.PreventNotifications;

            // If the response or its Lists is null, Lists stays empty with no create button, but
            // loading still ends.
            var listResponse = await ListsService.GetListsAsync();

            if (listResponse?.Lists != null)
            {
                // The query is deferred, so IsListSelected, which also adds ids to SelectedIds,
                // runs only when AddRange enumerates it. Ordering by !IsSelected puts selected
                // lists first, since false sorts before true, and the stable OrderBy keeps the
                // service order within each group.
                var lists = listResponse.Lists.Select(l => new ExtensionListSelectableItemViewModel(l)
                {
                    Id = l.Id,
                    Text = l.Name,
                    IsSelected = IsListSelected(l)
                }).OrderBy(c => !c.IsSelected);

                // The create button goes at index 0, above the loaded lists.
                Lists.Add(_createButton);
                Lists.AddRange(lists, NotifyCollectionChangedAction.Add);
            }

            IsLoading = false;
        }

        private bool IsListSelected(ListModel list)
        {
            // An id is added the first time it is seen; a later call for an id already in
            // SelectedIds returns false.
            if (Tag.HasListModels && Tag.ListModels.Any(t => t.Id == list.Id) && !SelectedIds.Contains(list.Id))
            {
                SelectedIds.Add(list.Id);
                return true;
            }

            return false;
        }

        public override void OnDisappearing()
        {
        }

        #endregion

        #region Private methods

        void OnHandleMuteNotificationsCommand()
        {
            // Only local state changes here; the tag is updated in OnUpdateCommand.
            IsMuted = !IsMuted;
            TrackClickEvent(IsMuted ? "mute" : "unmute");
        }

        void OnChangeFavoriteCommand(object obj)
        {
            IsFavorite = !IsFavorite;
            TrackClickEvent(IsFavorite ? "add_favorite" : "remove_favorite");
        }

        void OnChangeFulfilledCommand(object obj)
        {
            IsFulfilled = !IsFulfilled;
            TrackClickEvent(IsFulfilled ? "fulfill" : "unfulfill");
        }


        void OnSelectNotifyWhenCommand(TagPropertyOptionModel selected)
        {
            TrackClickEvent(selected.TagPropertyName);

            // Kept for OnUpdateCommand. The loop compares by reference, so exactly the tapped item
            // ends up selected.
            _selectedNotifyOption = selected;
            foreach (var item in NotifyItems)
            {
                item.IsSelected = item == selected;
            }
        }

        void OnSelectListCommand(ExtensionListSelectableItemViewModel selected)
        {
            // The IsDefault entry opens the name entry and removes itself from Lists; any other
            // entry toggles its own selection and its id in SelectedIds.
            if (selected.IsDefault)
            {
                IsEntryVisible = true;
                Lists.Remove(_createButton);
            }
            else
            {
                TrackClickEvent("list", new Dictionary<string, string>
                {
                    {
                        "list", selected.Text
                    }
                });

                selected.IsSelected = !selected.IsSelected;
                AddOrRemoveSelectedId(selected.Id);
            }
        }

        /// <summary>
        /// Toggles membership: an id that is present is removed, and an absent one is added.
        /// </summary>
        void AddOrRemoveSelectedId(int id)
        {
            if (SelectedIds.Contains(id))
            {
                SelectedIds.Remove(id);
            }
            else
            {
                SelectedIds.Add(id);
            }
        }

        async Task OnCreateNewListCommand()
        {
            TrackClickEvent("create_new_list");

            if (_listName.Validate())
            {
                // Matches case-insensitively against the trimmed name, so typing "  Gifts " finds
                // an existing "gifts".
                var list = Lists.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));

                if (list != null)
                {
                    // An existing list is reused instead of creating a duplicate: it moves to
                    // index 1, just below the create button re-inserted by hiding the entry, and
                    // is selected.
                    IsEntryVisible = false;
                    Lists.Remove(list);
                    Lists.Insert(1, list);
                    ListName.Clear();
                    list.IsSelected = true;
                    // The guard stops AddOrRemoveSelectedId from toggling off a list that was
                    // already selected.
                    if (!SelectedIds.Contains(list.Id))
                    {
                        AddOrRemoveSelectedId(list.Id);
                    }

                    return;
                }

                await TryToCreateNewList();
            }
        }

        async Task TryToCreateNewList()
        {
            // Disables CreateNewListCommand while the request is in flight.
            IsLoading = true;
            var response = await ListsService.CreateListAsync(ListName.Value);
            IsLoading = false;

            if (response?.Data != null)
            {
                ListName.Value = string.Empty;
                IsVisibleNewListCreated = true;
                var newList = new ExtensionListSelectableItemViewModel(
                    new ListModel
                    {
                        Id = response.Data.Id,
                        Name = response.Data.Name,
                    })
                {
                    Id = response.Data.Id,
                    Text = response.Data.Name
                };

                IsEntryVisible = false;
                Lists.Insert(1, newList);
                newList.IsSelected = true;
                AddOrRemoveSelectedId(response.Data.Id);

                // The "created" banner stays visible for 3000 ms before it is hidden.
                await Task.Delay(3000);
                IsVisibleNewListCreated = false;

                ListName.Clear();
            }
            else if (response?.Errors?.Any() == true)
            {
                // A missing status code is treated as 422. Status 422 shows the generic error, and
                // any other status, for example 409, shows the "already exists" text.
                ListName.Error = (int)(response.StatusCode ?? (HttpStatusCode)422) == 422
                    ? AppResources.SomethingWentWrong
                    : AppResources.ListAlreadyExistsWithThatName;
                // Marks the field invalid so the error is shown.
                ListName.IsValid = false;
            }
        }

        async Task OnUpdateCommand()
        {
            TrackClickEvent("save");

            var tasks = new List<Task>();

            // When Tag.Id is -1 no task is added, so the popup closes and the toast appears
            // without sending anything.
            if (Tag.Id != -1)
            {
                // The current lists are always sent; entries with a null List, such as the create
                // button, are left out.
                tasks.Add(Tag.UpdateTagListsAsync(SelectedIds, Lists.Where(c => c.List != null).Select(c => c.List)));

                // Each flag is sent only when the local value differs from the tag; otherwise a
                // completed task keeps its place in the list.
                tasks.Add(IsFavorite != Tag.IsFavorite ? Tag.OnChangeFavoriteState(false) : Task.CompletedTask);

                tasks.Add(IsFulfilled != Tag.IsFulfilled ? Tag.HandleMarkAsFulfilledMenuItem() : Task.CompletedTask);

                tasks.Add((Tag.PreventNotifications != IsMuted)
                    ? Tag.HandleMuteNotificationsMenuItem()
                    : Task.CompletedTask);

                // The notify-when update is sent only when not muted and a different option from
                // the tag's was picked.
                if (IsMuted == false && _selectedNotifyOption != null &&
                    _selectedNotifyOption.TagPropertyName != Tag.NotifyWhen)
                {
                    _selectedNotifyOption = _selectedNotifyOption ?? NotifyItems[0];

                    tasks.Add(Tag.UpdateNotifyWhenAsync(_selectedNotifyOption.TagPropertyName));
                }
            }

            // The updates run concurrently. If any of them throws, the await rethrows and the
            // popup is neither closed nor followed by the toast.
            await Task.WhenAll(tasks);

            // The popup closes with AutoClose before the toast is shown.
            CloseAction.Invoke(PopupResult.AutoClose);
            await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(InformationToastType.Updated)
            { Title = AppResources.ItemUpdated, ButtonText = AppResources.Close });
        }

        #endregion
    }
}
