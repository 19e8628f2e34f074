/*
 * Drives the saved-items tab: pages of tags from ITagService, twenty at a time, filtered by the
 * selected flag category, the trimmed search text and the filter-sheet settings, with a count for
 * each category in the header. ReloadAsync and the load-more handler share a one-slot semaphore,
 * so only one page request edits Tags at a time. Changes made on other screens arrive through
 * TagManager and RemovedTagManager and are applied when the tab appears. Tag-saved pushes are
 * inserted on top, trigger a reload, or are flagged for the next appearance or app resume.
 * Single-item actions return through TagAction, and multiselect runs the ToolbarItems bulk actions
 * after a confirmation popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Managers.Onboarding;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Menu;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    /// <summary>
    /// The My Items tab: the saved items page by page, narrowed by a flag category, the search text
    /// and the filter sheet; single-item actions come back from each TagViewModel, and a long press
    /// starts multiselect for the bulk actions.
    /// </summary>
    public class MyItemsViewModel : BaseHeaderedTabViewModel, ITabRedirectionAwareAsync, ISilentPushNotificationSubscriber, IAppResumeHandler
    {
        #region Constants

        /// <summary>
        /// A page that comes back with exactly this many items is the only case in which another
        /// page is requested.
        /// </summary>
        private const int PAGE_SIZE = 20;

        #endregion

        #region Fields

        private readonly CongratsRule _congratsRule;
        /// <summary>
        /// One slot: ReloadAsync waits for it, while OnLoadMoreItemsCommand gives up at once if it
        /// is taken, so a reload is never dropped and load-more requests never stack.
        /// </summary>
        private readonly SemaphoreSlim _loadingSemaphore = new SemaphoreSlim(1, 1);

        private ObservableRangeCollection<TagViewModel> _tags = new ObservableRangeCollection<TagViewModel>();
        private List<MenuItemModel> _toolbarItems;
        private TagFilterType _filterType = TagFilterType.LastSaved;
        private FilterSettingsModel _filterSettings = new FilterSettingsModel();
        /// <summary>
        /// The trimmed text the shown list was fetched with, kept apart from the search box text so
        /// typing alone changes nothing.
        /// </summary>
        private string _appliedSearchText = string.Empty;
        /// <summary>
        /// Number of the last page appended; set back to 1 by each successful reload.
        /// </summary>
        private int _page;
        private bool _isNextPageExist;
        private bool _hasItems;
        private bool _isLoading;
        private bool _isMultiselectModeEnabled;
        private bool _isMultiselectStatusBarVisible;
        /// <summary>
        /// Set when a tag-saved push arrives while the tab or the app is not shown, and cleared by
        /// the reload that handles it.
        /// </summary>
        private bool _wasSilentSavedTags;
        private int _selectedTagsCount;
        private int _filtersCount;

        private ICommand _filterByCommand;
        private ICommand _toolbarItemSelectedCommand;
        private ICommand _multiselectCloseCommand;
        private ICommand _multiselectSelectAllCommand;

        #endregion

        #region Services

        /// <summary>
        /// Each service is resolved from the container on every access.
        /// </summary>
        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        private TagManager TagManager => DependencyService.Container.Resolve<TagManager>();

        private RemovedTagManager RemovedTagManager => DependencyService.Container.Resolve<RemovedTagManager>();

        private ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();

        private ISilentPushNotificationsBroadcaster SilentPushNotificationsBroadcaster => DependencyService.Container.Resolve<ISilentPushNotificationsBroadcaster>();

        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        #endregion

        #region Actions set by the view

        /// <summary>
        /// Called after silently pushed items were put on top, so the view scrolls to them.
        /// </summary>
        public Action SilentTagsUpdateAction { get; set; }

        /// <summary>
        /// Called with true when multiselect starts and false when it ends.
        /// </summary>
        public Action<bool> MultiselectActivatedAction { get; set; }

        /// <summary>
        /// Called once items are shown while the long-press tooltip has never been shown.
        /// </summary>
        public Action ShowMultiselectTooltipAction { get; set; }

        /// <summary>
        /// Called with the number of items after every change of the list.
        /// </summary>
        public Action<int> TagsChangedAction { get; set; }

        #endregion

        #region Properties

        public ObservableRangeCollection<TagViewModel> Tags
        {
            get => _tags;
            set
            {
                if (SetField(ref _tags, value))
                {
                    // TagViewModels returns Tags, so bindings to it need their own change notice
                    // when the collection is replaced.
                    OnPropertyChanged(nameof(TagViewModels));
                }
            }
        }

        /// <summary>
        /// The same collection as Tags, under the name the tab's layout binds.
        /// </summary>
        public ObservableRangeCollection<TagViewModel> TagViewModels => Tags;

        public bool HasItems
        {
            get => _hasItems;
            set => SetField(ref _hasItems, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        public bool IsMultiselectModeEnabled
        {
            get => _isMultiselectModeEnabled;
            set => SetField(ref _isMultiselectModeEnabled, value);
        }

        /// <summary>
        /// The bulk action bar shows only while at least one item is selected.
        /// </summary>
        public bool IsMultiselectStatusBarVisible
        {
            get => _isMultiselectStatusBarVisible;
            set => SetField(ref _isMultiselectStatusBarVisible, value);
        }

        public int SelectedTagsCount
        {
            get => _selectedTagsCount;
            set => SetField(ref _selectedTagsCount, value);
        }

        /// <summary>
        /// How many lists, brands and retailers the filter sheet narrows the items to.
        /// </summary>
        public int FiltersCount
        {
            get => _filtersCount;
            set => SetField(ref _filtersCount, value);
        }

        /// <summary>
        /// The bulk actions offered in multiselect mode.
        /// </summary>
        public List<MenuItemModel> ToolbarItems
        {
            get => _toolbarItems;
            set => SetField(ref _toolbarItems, value);
        }

        public ICommand FilterByCommand => _filterByCommand ??= new AsyncCommand(OnFilterByCommandAsync);

        /// <summary>
        /// The same command as FilterByCommand, under the name the tab's layout binds.
        /// </summary>
        public ICommand FilterCommand => FilterByCommand;

        public ICommand ToolbarItemSelectedCommand => _toolbarItemSelectedCommand ??= new AsyncCommand<MenuItemModel>(OnToolbarItemSelectedCommandAsync);

        public ICommand MultiselectCloseCommand => _multiselectCloseCommand ??= new Command(() =>
        {
            TrackClickEvent("close", "multiselect");
            SetMultiselectMode(false);
        });

        public ICommand MultiselectSelectAllCommand => _multiselectSelectAllCommand ??= new Command(OnMultiselectSelectAllCommand);

        /// <summary>
        /// Redirects are accepted only once the tab is initialized.
        /// </summary>
        public bool CanBeInvoked => IsInitialized;

        /// <summary>
        /// All saved items, newest first: no category, search or filter applied.
        /// </summary>
        private bool IsDefaultView => _filterType == TagFilterType.LastSaved && _filterSettings.IsDefault && string.IsNullOrEmpty(_appliedSearchText);

        #endregion

        #region Constructors

        public MyItemsViewModel(CongratsRule congratsRule) : base(TabType.MyItems)
        {
            _congratsRule = congratsRule;
            EmptySearchText = AppResources.DidntSaveAnyYet;
            // Categories show before any counts are loaded, with names that have no numbers and
            // with LastSaved selected.
            SetCategories(null);

            // The four bulk actions, each handled through its MenuItem value in
            // OnToolbarItemSelectedCommandAsync.
            ToolbarItems = new List<MenuItemModel>
            {
                new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicAddToListImageName"), AppResources.ProductOptionsAddToListTitle, MenuItem.AddToList),
                new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicFulfilledTagImageName"), AppResources.ProductOptionsMarkFulfilledTitle, MenuItem.MarkFulfilled),
                new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicMuteTagImageName"), AppResources.ProductOptionsMuteNotificationsTitle, MenuItem.MuteNotifications),
                new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicRemoveTagImageName"), AppResources.ProductOptionsDeleteProductTitle, MenuItem.Delete)
            };
        }

        #endregion

        #region Lifecycle

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Both subscriptions are undone in OnPopped.
            SilentPushNotificationsBroadcaster.Subscribe(this, NotificationType.TagSaved);
            LifecycleHandler.SubscribeOnAppResume(this);

            // Removals and changes made elsewhere before the first load are already in it.
            RemovedTagManager.Clear(typeof(MyItemsViewModel));
            TagManager.Clear(typeof(MyItemsViewModel));

            await ReloadAsync();
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();

            // Before initialization the first load still comes from InitializeAsync, so there is
            // nothing to patch yet.
            if (!IsInitialized)
            {
                return;
            }

            // Waits for any initialization under way, so the changes below are applied to a loaded
            // list.
            await WaitWhileTabIsInitializingAsync();
            await ApplyChangesFromOtherScreensAsync();
            await UpdateTagsIfRequiredAsync();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the tab ends a selection in progress.
            if (IsMultiselectModeEnabled)
            {
                SetMultiselectMode(false);
            }
        }

        public override void OnPopped()
        {
            base.OnPopped();
            SilentPushNotificationsBroadcaster.Unsubscribe(this, NotificationType.TagSaved);
            LifecycleHandler.UnsubscribeOnAppResume(this);
        }

        /// <summary>
        /// Resuming the app reloads only if pushes were flagged while it was in the background.
        /// </summary>
        public Task OnResumeAsync() => UpdateTagsIfRequiredAsync();

        #endregion

        #region Loading

        protected override async Task OnRefreshItemsCommand()
        {
            TrackClickEvent("refresh");
            // true shows the refresh spinner for the duration of the reload.
            await ReloadAsync(true);
            IsRefreshing = false;
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            // With no next page, a request already running or the semaphore taken, the scroll
            // event is dropped; Wait(0) tests the semaphore without blocking.
            if (!_isNextPageExist || IsLoading || IsRefreshing || !_loadingSemaphore.Wait(0))
            {
                return;
            }

            try
            {
                IsLoading = true;
                // Asks for the page after the last one appended; on failure _page and
                // _isNextPageExist stay as they were, so the next scroll asks for the same page
                // again.
                var (tags, total, isSuccess) = await LoadPageAsync(_page + 1);
                if (isSuccess)
                {
                    _page++;
                    var knownIds = Tags.Select(t => t.Id).ToList();
                    // Items already shown are skipped: an item inserted on top, by a push for
                    // example, shifts the later server pages, so a page can repeat an item the
                    // list already holds.
                    var newTags = tags.Where(t => !knownIds.Contains(t.Id)).Select(BuildTagViewModel).ToList();
                    await DeviceExtensions.InvokeOnMainThreadAsync(() =>
                    {
                        Tags.AddRange(newTags);
                        // Both the page size and the total must allow more. With a total of 45,
                        // pages of 20 and 20 leave 40 items, below 45, so paging goes on; page 3
                        // returns 5, which ends it.
                        _isNextPageExist = tags.Count == PAGE_SIZE && Tags.Count < total;
                        UpdateItemsState(total);
                    });
                }
            }
            finally
            {
                IsLoading = false;
                _loadingSemaphore.Release();
            }
        }

        /// <summary>
        /// Loads the first page for the current category, search and filter, and the counts of
        /// the categories.
        /// </summary>
        private async Task ReloadAsync(bool isRefreshing = false)
        {
            // Waits instead of skipping, so a reload queued behind a load-more still runs
            // afterwards.
            await _loadingSemaphore.WaitAsync();
            try
            {
                IsLoading = true;
                IsRefreshing = isRefreshing;

                // The counts request runs alongside the first page, and both finish before the
                // list is swapped.
                var countsTask = LoadCategoriesCountAsync();
                var (tags, total, isSuccess) = await LoadPageAsync(1);
                await countsTask;

                // On failure the shown list is kept as it was.
                if (isSuccess)
                {
                    _page = 1;
                    var tagViewModels = tags.Select(BuildTagViewModel).ToList();
                    await DeviceExtensions.InvokeOnMainThreadAsync(() =>
                    {
                        // Selections belong to the old items, so multiselect ends before the
                        // collection is replaced.
                        if (IsMultiselectModeEnabled)
                        {
                            SetMultiselectMode(false);
                        }

                        // A new collection replaces the whole list through a single property
                        // change rather than item by item.
                        Tags = new ObservableRangeCollection<TagViewModel>(tagViewModels);
                        // The same rule as in load-more, measured against the first page alone.
                        _isNextPageExist = tags.Count == PAGE_SIZE && tagViewModels.Count < total;
                        UpdateItemsState(total);
                    });

                    await ShowMultiselectTooltipIfNeededAsync();
                }
            }
            finally
            {
                // Also reset on failure and on exceptions; the semaphore is released last.
                IsLoading = false;
                IsRefreshing = false;
                _loadingSemaphore.Release();
            }
        }

        private async Task<(List<ExtendedTagResponseModel> Tags, int Total, bool IsSuccess)> LoadPageAsync(int page)
        {
            // The second element of the returned pair is not used here.
            var (response, _) = await TagService.GetTagsByFilterTypeAsync(page, _filterType, _filterSettings, _appliedSearchText, PAGE_SIZE);
            if (response == null || !response.IsSuccess)
            {
                // A failure yields an empty page with IsSuccess false, which callers use to leave
                // the list alone.
                return (new List<ExtendedTagResponseModel>(), 0, false);
            }

            var tags = response.Data ?? new List<ExtendedTagResponseModel>();
            // Without paging metadata, the total is taken to be the page's own count.
            var total = response.Meta?.TotalCount ?? tags.Count;
            return (tags, total, true);
        }

        /// <summary>
        /// The category names carry the number of items each flag has under the current search
        /// and filter, for example "On Sale (3)".
        /// </summary>
        private async Task LoadCategoriesCountAsync()
        {
            // The counts follow the search text and the filter sheet but not the selected
            // category, since each category gets a count of its own.
            var response = await TagService.GetTagsFiltersCountAsync(_appliedSearchText, _filterSettings.ListIds, _filterSettings.RetailerIds, _filterSettings.BrandNames);
            // A failed count request leaves the category names as they were.
            if (response != null && response.IsSuccess && response.Data != null)
            {
                await DeviceExtensions.InvokeOnMainThreadAsync(() => SetCategories(response.Data));
            }
        }

        private void SetCategories(CategoriesCountResponseModel counts)
        {
            // A null count gives the plain description, as happens on the calls with null.
            string NameWithCount(TagFilterType type, int? count) => count.HasValue ? $"{type.GetDescription()} ({count})" : type.GetDescription();

            var categories = new ObservableCollection<CategoryItemViewModel>
            {
                new CategoryItemViewModel((int)TagFilterType.LastSaved, AppResources.LastSaved, true),
                new CategoryItemViewModel((int)TagFilterType.OnSale, NameWithCount(TagFilterType.OnSale, counts?.OnSale)),
                new CategoryItemViewModel((int)TagFilterType.BackInStock, NameWithCount(TagFilterType.BackInStock, counts?.BackInStock)),
                new CategoryItemViewModel((int)TagFilterType.LowInStock, NameWithCount(TagFilterType.LowInStock, counts?.LowInStock)),
                new CategoryItemViewModel((int)TagFilterType.Favorites, NameWithCount(TagFilterType.Favorites, counts?.Favorites))
            };

            foreach (var category in categories)
            {
                // Selection follows _filterType, so rebuilding the categories keeps the current
                // one selected.
                category.IsSelected = category.Id == (int)_filterType;
            }

            Categories = categories;
            IsCategoryVisible = true;
        }

        private void UpdateItemsState(int total)
        {
            // ItemsCount holds the server total, not the number loaded; removals, undo and pushes
            // adjust it from this value.
            ItemsCount = total;
            HasItems = Tags.Any();
            // The empty-search animation is for an empty result under some category, search or
            // filter; an empty default view does not get it.
            IsEmptySearchAnimationVisible = !HasItems && !IsDefaultView;
            SearchResultAnimation = IsEmptySearchAnimationVisible ? AnimationSourceProvider.EmptySearchAnimationSource : null;
            TagsChangedAction?.Invoke(Tags.Count);
        }

        private TagViewModel BuildTagViewModel(ExtendedTagResponseModel model)
        {
            // Item actions come back to TagAction and TagMultiselectAction on this view model. The
            // product page's removal goes through TagAction as a Delete, so it gets the same undo
            // toast as a delete from the list.
            return new TagViewModel(model, TagAction, TagMultiselectAction)
            {
                PageName = PageName,
                OpenProductPage = (tagViewModel, scrollRequestedItem) => NavigationService.NavigateToAsync(new ProductViewModel(tagViewModel, scrollRequestedItem)
                {
                    CanGoBack = true,
                    RemoveTagAction = t => TagAction(t.Id, MenuItem.Delete)
                })
            };
        }

        private async Task ShowMultiselectTooltipIfNeededAsync()
        {
            // Runs only when items exist and the stored preference says the tooltip was not shown;
            // this method does not change that preference.
            if (HasItems && !SharedPreferences.IsItemsMultiselectTooltipShowed)
            {
                await DeviceExtensions.InvokeOnMainThreadAsync(() => ShowMultiselectTooltipAction?.Invoke());
            }
        }

        #endregion

        #region Changes from other screens and pushes

        /// <summary>
        /// Items removed elsewhere are dropped at once; a change made elsewhere to an item that is
        /// shown reloads the list.
        /// </summary>
        private async Task ApplyChangesFromOtherScreensAsync()
        {
            // Both managers keep ids for each screen type; only the ids recorded for this tab are
            // read.
            var removedIds = RemovedTagManager.GetTagsIds(typeof(MyItemsViewModel)).ToList();
            var modifiedIds = TagManager.ModifiedIds(typeof(MyItemsViewModel)).ToList();

            if (removedIds.Any())
            {
                // Cleared before the UI work, so the same removals are not applied again on the
                // next appearance.
                RemovedTagManager.Clear(typeof(MyItemsViewModel));
                await DeviceExtensions.InvokeOnMainThreadAsync(() =>
                {
                    var removedTags = Tags.Where(t => removedIds.Contains(t.Id)).ToList();
                    if (removedTags.Any())
                    {
                        Tags.RemoveRange(removedTags);
                        // Only removals of items actually shown lower the total; ids of items that
                        // were not loaded change nothing.
                        UpdateItemsState(Math.Max(0, ItemsCount - removedTags.Count));
                    }
                });
            }

            if (modifiedIds.Any())
            {
                TagManager.Clear(typeof(MyItemsViewModel));
                // Outside LastSaved, a change to an item that is not shown can still move it into
                // the current category, so any change reloads there.
                if (Tags.Any(t => modifiedIds.Contains(t.Id)) || _filterType != TagFilterType.LastSaved)
                {
                    await ReloadAsync();
                }
            }
        }

        public void HandleNotification(IPushModel data)
        {
            if (!(data is ExtendedTagResponseModel tagResponseModel))
            {
                return;
            }

            // Off screen the push is only flagged, and the list reloads when the tab shows again.
            if (!App.IsAppRun || !IsAppeared)
            {
                // Read by UpdateTagsIfRequiredAsync from OnAppearing and OnResumeAsync.
                _wasSilentSavedTags = true;
                return;
            }

            DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
            {
                // A new item belongs on top of the default view only; any other view reloads.
                if (IsDefaultView)
                {
                    // A push for an item already in the list is ignored, which keeps the ids
                    // unique.
                    if (Tags.All(t => t.Id != tagResponseModel.Id))
                    {
                        Tags.Insert(0, BuildTagViewModel(tagResponseModel));
                        UpdateItemsState(ItemsCount + 1);
                        // Lets the view scroll to the new item on top.
                        SilentTagsUpdateAction?.Invoke();
                    }
                }
                else
                {
                    await ReloadAsync();
                }

                // Runs in both branches, after the list and ItemsCount are current.
                await UpdateSavedItemsCounterAsync();
            });
        }

        private async Task UpdateTagsIfRequiredAsync()
        {
            if (IsAppeared && _wasSilentSavedTags)
            {
                // Cleared before the reload, so a second caller, such as OnAppearing and
                // OnResumeAsync both running, does not reload again.
                _wasSilentSavedTags = false;
                await ReloadAsync();
                await DeviceExtensions.InvokeOnMainThreadAsync(() => SilentTagsUpdateAction?.Invoke());
                await UpdateSavedItemsCounterAsync();
            }
        }

        /// <summary>
        /// Stores how many items are saved and shows the congratulation once it is due. Only the
        /// unfiltered list knows the total, so a filtered view leaves the stored count alone.
        /// </summary>
        private async Task UpdateSavedItemsCounterAsync()
        {
            var settings = await SettingsRepository.FirstAsync();
            if (settings != null && IsDefaultView)
            {
                // ItemsCount is the server total from the last load or adjustment.
                settings.SavedItemsCounter = ItemsCount;
                await SettingsRepository.UpdateAsync(settings);
            }

            // The congratulation check runs whether or not the count was stored.
            if (_congratsRule != null && await _congratsRule.IsValidAsync())
            {
                await _congratsRule.InvokeAsync();
            }
        }

        /// <summary>
        /// A filter type picks that category; a saved item opens its product page.
        /// </summary>
        public async void OnRedirectingTo(object data)
        {
            await WaitWhileTabIsInitializingAsync();

            switch (data)
            {
                case TagFilterType filterType:
                    // Pages pushed on top of the list are closed, so the chosen category is
                    // visible.
                    NavigationTabViewModel?.PopToRoot();
                    // If the category is already selected, nothing reloads.
                    if (filterType != _filterType)
                    {
                        _filterType = filterType;
                        // Rebuilds the names without counts and selects the new category; the
                        // reload brings the counts back.
                        SetCategories(null);
                        await ReloadAsync();
                    }
                    break;

                case ExtendedTagResponseModel tagModel:
                    // The shown view model is reused when the item is loaded; otherwise one is
                    // built from the pushed model.
                    var tagViewModel = Tags.FirstOrDefault(t => t.Id == tagModel.Id) ?? BuildTagViewModel(tagModel);
                    await tagViewModel.OpenProductPageAsync(MenuItem.None);
                    break;
            }
        }

        #endregion

        #region Header: categories and search

        protected override void OnSelectCategoryCommand()
        {
            var selectedCategory = Categories?.FirstOrDefault(c => c.IsSelected);
            // If no category is selected, the view falls back to LastSaved.
            var filterType = selectedCategory != null ? (TagFilterType)selectedCategory.Id : TagFilterType.LastSaved;
            // Tracked by the enum's member value, or by its name when it has none.
            TrackClickEvent(filterType.GetMemberValue() ?? filterType.ToString(), "categories");

            if (filterType != _filterType)
            {
                _filterType = filterType;
                // Not awaited because the handler is synchronous; the semaphore keeps this reload
                // from overlapping another load.
                _ = ReloadAsync();
            }
        }

        protected override void OnSearchCommand(string searchText)
        {
            base.OnSearchCommand(searchText);
            ApplySearch(searchText);
        }

        protected override void OnClearAllSearchCommand()
        {
            base.OnClearAllSearchCommand();
            // Empties the box as well as the applied text.
            SearchText = string.Empty;
            ApplySearch(string.Empty);
        }

        /// <summary>
        /// Clearing the box shows all items again without waiting for a search.
        /// </summary>
        protected override void OnAutocompleteCommand(string text)
        {
            base.OnAutocompleteCommand(text);
            if (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(_appliedSearchText))
            {
                ApplySearch(string.Empty);
            }
        }

        protected internal override void GoToDefaultState()
        {
            // Puts the box back to the text the list was fetched with, so abandoned typing is
            // dropped.
            SearchText = _appliedSearchText;
        }

        private void ApplySearch(string searchText)
        {
            // Trimmed, so "shoes " and "shoes" count as the same search and do not reload; null
            // becomes empty.
            var text = searchText?.Trim() ?? string.Empty;
            if (text != _appliedSearchText)
            {
                _appliedSearchText = text;
                _ = ReloadAsync();
            }
        }

        #endregion

        #region Filter sheet

        private async Task OnFilterByCommandAsync()
        {
            TrackClickEvent("filter_by");
            // The sheet starts from the current settings, and its result is read back from the
            // same view model.
            var filterViewModel = new FilterBySheetViewModel(_filterSettings);
            var result = await DialogService.ShowPopup<PopupResult, FilterBySheetViewModel>(filterViewModel);
            // Any close other than Ok keeps the old filter.
            if (result != PopupResult.Ok)
            {
                return;
            }

            var filterSettings = filterViewModel.FilterSettings;
            // Reloads only when the new settings differ by Equals.
            if (!filterSettings.Equals(_filterSettings))
            {
                _filterSettings = filterSettings;
                FiltersCount = filterSettings.SelectedFiltersCount;
                await ReloadAsync();
            }
        }

        #endregion

        #region Single item actions

        /// <summary>
        /// async void, because TagViewModel takes it as a callback. A delete removes the item at
        /// once and deletes it on the server when its undo toast closes.
        /// </summary>
        private async void TagAction(int id, MenuItem action)
        {
            // Marked first, so other screens learn of the action even when the item is not in this
            // list.
            TagManager.MarkTagAsModified(typeof(MyItemsViewModel), id, action);
            var tag = Tags.FirstOrDefault(t => t.Id == id);

            switch (action)
            {
                case MenuItem.Delete:
                    // A delete of an item not loaded here does nothing further.
                    if (tag != null)
                    {
                        await DeleteTagWithUndoAsync(tag);
                    }
                    break;

                case MenuItem.AddToFavorites:
                    // Unfavoured items leave the favourites view.
                    if (tag != null && _filterType == TagFilterType.Favorites && !tag.IsFavorite)
                    {
                        RemoveFromList(new[] { tag });
                    }
                    break;
            }
        }

        private async Task DeleteTagWithUndoAsync(TagViewModel tag)
        {
            // The position is kept for undo before the item leaves the list.
            var index = Tags.IndexOf(tag);
            RemoveFromList(new[] { tag });
            // Other screens drop the item at once, although it is not yet deleted on the server.
            RemovedTagManager.AddTagId(typeof(MyItemsViewModel), tag.Id);

            // Declared before construction, so the undo callback can cancel its own toast.
            InformationToastViewModel toast = null;
            toast = new InformationToastViewModel(
                InformationToastType.Deleted,
                () =>
                {
                    // Undo puts the item back where it was; nothing was deleted yet.
                    toast.Cancel();
                    RemovedTagManager.RemoveTagId(typeof(MyItemsViewModel), tag.Id);
                    TagManager.UnMarkTagAsModified(typeof(MyItemsViewModel), tag.Id, MenuItem.Delete);
                    // The index is clamped to the current list: if the item was at 5 and other
                    // removals left 3 items, it goes back at 3.
                    Tags.Insert(Math.Min(Math.Max(index, 0), Tags.Count), tag);
                    UpdateItemsState(ItemsCount + 1);
                },
                async () => await CompleteRemovingAsync(new[] { tag.Id }))
            {
                ButtonText = AppResources.Undo,
                Title = AppResources.ItemDeleted
            };

            await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(toast, true, true);
        }

        private async Task CompleteRemovingAsync(int[] ids)
        {
            // A single id goes to the single-delete call; more ids go to the bulk call.
            var isDeleted = ids.Length == 1 ? await TagService.DeleteTagAsync(ids[0]) : await TagService.DeleteTagsAsync(ids);
            if (!isDeleted)
            {
                // On failure the list is reloaded from the server, so it shows the server's items
                // again.
                await ReloadAsync();
                await ShowToastAsync(InformationToastType.Error, AppResources.GeneralErrorOccurredTitle);
            }
        }

        private void RemoveFromList(IEnumerable<TagViewModel> tags)
        {
            var tagsToRemove = tags.ToList();
            Tags.RemoveRange(tagsToRemove);
            // The total drops by the number removed and never goes below 0.
            UpdateItemsState(Math.Max(0, ItemsCount - tagsToRemove.Count));
        }

        #endregion

        #region Multiselect

        /// <summary>
        /// Activate starts multiselect with the item selected; Select toggles it while the mode is
        /// on and opens the item otherwise.
        /// </summary>
        private async void TagMultiselectAction(TagViewModel tag, MultiselectActionType actionType)
        {
            switch (actionType)
            {
                case MultiselectActionType.Activate:
                    if (!IsMultiselectModeEnabled)
                    {
                        TrackClickEvent("long_press", "multiselect");
                        SetMultiselectMode(true);
                    }
                    // Activate selects the pressed item even when the mode was already on.
                    tag.IsSelected = true;
                    UpdateSelection();
                    break;

                case MultiselectActionType.Select:
                    if (IsMultiselectModeEnabled)
                    {
                        tag.IsSelected = !tag.IsSelected;
                        UpdateSelection();
                    }
                    else
                    {
                        // Outside multiselect a tap opens the item.
                        await tag.OpenProductPageAsync(MenuItem.None);
                    }
                    break;
            }
        }

        /// <summary>
        /// Called by the view when the long-press tooltip was answered with a long press on the
        /// first item.
        /// </summary>
        public void InvokeMultiselectActionOnFirstTag()
        {
            // An empty list does nothing.
            var firstTag = Tags.FirstOrDefault();
            if (firstTag != null)
            {
                TagMultiselectAction(firstTag, MultiselectActionType.Activate);
            }
        }

        private void OnMultiselectSelectAllCommand()
        {
            TrackClickEvent("select_all", "multiselect");
            // A second tap clears the selection when everything is already selected.
            var selectAll = Tags.Any(t => !t.IsSelected);
            // With 3 items of which 2 are selected, all 3 become selected; with all 3 selected,
            // all are cleared.
            foreach (var tag in Tags)
            {
                tag.IsSelected = selectAll;
            }

            UpdateSelection();
        }

        private void SetMultiselectMode(bool isEnabled)
        {
            // Only ending the mode clears selections; starting it leaves them, and the Activate
            // path then selects the pressed item.
            if (!isEnabled)
            {
                foreach (var tag in Tags)
                {
                    tag.IsSelected = false;
                }
            }

            IsMultiselectModeEnabled = isEnabled;
            UpdateSelection();
            // Tells the view about the new mode after the counts are updated.
            MultiselectActivatedAction?.Invoke(isEnabled);
        }

        private void UpdateSelection()
        {
            SelectedTagsCount = Tags.Count(t => t.IsSelected);
            // The bar also needs the mode to be on, so ending multiselect hides it.
            IsMultiselectStatusBarVisible = IsMultiselectModeEnabled && SelectedTagsCount > 0;
        }

        private async Task OnToolbarItemSelectedCommandAsync(MenuItemModel menuItem)
        {
            // Captured before any action clears the selection; the delete branch ends multiselect
            // before removing and still works from this list.
            var selectedTags = Tags.Where(t => t.IsSelected).ToList();
            // A null item or an empty selection does nothing.
            if (menuItem == null || !selectedTags.Any())
            {
                return;
            }

            TrackClickEvent(menuItem.MenuItem.GetDescription(), "multiselect");
            var ids = selectedTags.Select(t => t.Id).ToArray();

            switch (menuItem.MenuItem)
            {
                case MenuItem.AddToList:
                    await AddSelectedToListsAsync(ids);
                    break;

                case MenuItem.MarkFulfilled:
                    if (await ConfirmBulkActionAsync("multiselect_fulfill", AppResources.ProductOptionsMarkFulfilledTitle, AppResources.Confirm))
                    {
                        // The items and other screens are updated only after the server accepts
                        // the whole batch.
                        if (await TagService.MarkTagsAsFulfilledAsync(ids))
                        {
                            selectedTags.ForEach(t => t.IsFulfilled = true);
                            MarkAsModified(ids, MenuItem.MarkFulfilled);
                            SetMultiselectMode(false);
                            await ShowToastAsync(InformationToastType.Fulfilled, AppResources.ItemUpdated);
                        }
                        else
                        {
                            await ShowToastAsync(InformationToastType.Error, AppResources.GeneralErrorOccurredTitle);
                        }
                    }
                    break;

                case MenuItem.MuteNotifications:
                    if (await ConfirmBulkActionAsync("multiselect_mute", AppResources.MuteAllNotificationsForItem, AppResources.Confirm))
                    {
                        if (await TagService.MuteTagsAsync(ids))
                        {
                            selectedTags.ForEach(t => t.PreventNotifications = true);
                            MarkAsModified(ids, MenuItem.MuteNotifications);
                            SetMultiselectMode(false);
                            await ShowToastAsync(InformationToastType.Muted, AppResources.ItemMuted);
                        }
                        else
                        {
                            await ShowToastAsync(InformationToastType.Error, AppResources.GeneralErrorOccurredTitle);
                        }
                    }
                    break;

                case MenuItem.Delete:
                    // Bulk delete has no undo: after the confirmation the items leave the list and
                    // are reported to other screens, and then the server delete runs.
                    if (await ConfirmBulkActionAsync("multiselect_delete", AppResources.ProductOptionsDeleteProductTitle, AppResources.Delete))
                    {
                        SetMultiselectMode(false);
                        RemoveFromList(selectedTags);
                        foreach (var id in ids)
                        {
                            RemovedTagManager.AddTagId(typeof(MyItemsViewModel), id);
                            TagManager.MarkTagAsModified(typeof(MyItemsViewModel), id, MenuItem.Delete);
                        }

                        await CompleteRemovingAsync(ids);
                        await ShowToastAsync(InformationToastType.Deleted, AppResources.ItemDeleted);
                    }
                    break;
            }
        }

        private async Task AddSelectedToListsAsync(int[] ids)
        {
            var addToListViewModel = new AddToListViewModel();
            var result = await DialogService.ShowPopup<PopupResult, AddToListViewModel>(addToListViewModel);
            // Ok and AutoClose both accept the sheet; with no list chosen, nothing is sent.
            if ((result != PopupResult.Ok && result != PopupResult.AutoClose) || !addToListViewModel.SelectedIds.Any())
            {
                return;
            }

            if (await TagService.AddToListsTagsAsync(ids, addToListViewModel.SelectedIds.ToArray()))
            {
                MarkAsModified(ids, MenuItem.AddToList);
                SetMultiselectMode(false);
                // Reloaded because list membership is one of the things the filter sheet narrows
                // by.
                await ReloadAsync();
                await ShowToastAsync(InformationToastType.AddedToList, AppResources.ItemUpdated);
            }
            else
            {
                await ShowToastAsync(InformationToastType.Error, AppResources.GeneralErrorOccurredTitle);
            }
        }

        private async Task<bool> ConfirmBulkActionAsync(string pageName, string title, string okButtonText)
        {
            // The description shows SelectedTagsCount through the resource format string.
            var confirmation = new MultiselectConfirmationPopupViewModel(pageName)
            {
                Title = title,
                Description = string.Format(AppResources.SelectAllCount, SelectedTagsCount),
                OkButtonText = okButtonText
            };
            confirmation.UpdatePageName();

            var result = await DialogService.ShowPopup<PopupResult, MultiselectConfirmationPopupViewModel>(confirmation, true, true);
            // Any result other than Ok counts as a refusal.
            return result == PopupResult.Ok;
        }

        private void MarkAsModified(IEnumerable<int> ids, MenuItem action)
        {
            foreach (var id in ids)
            {
                TagManager.MarkTagAsModified(typeof(MyItemsViewModel), id, action);
            }
        }

        private Task ShowToastAsync(InformationToastType toastType, string title)
        {
            return DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(toastType)
            {
                Title = title,
                ButtonText = AppResources.Close
            }, true, true);
        }

        #endregion
    }
}
