/*
 * Shows the available retailers as a grouped alphabetical list, with a tappable letter index
 * beside it, filtered by search text and an optional cashback flag. UpdateResult rebuilds both
 * lists from RetailerService, or shows a loading overlay and retries once the retailers have
 * loaded. Scroll events on the retailer list keep the highlighted letter in step with the visible
 * group. A letter tap jumps the retailer list to its group and briefly pauses that syncing through
 * _selectedLetter and a timer. Every ItemsSource swap and ScrollTo call goes through
 * SyncListViewChanges, which runs them one at a time behind an async lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Core;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.Utils;
using Dralevik.Mobile.Views;
using Dralevik.Mobile.Effects;
using Xamarin.Forms;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms.Internals;
using Dralevik.Mobile.Controls.RetailersComponents.RetailerCells;
using System.Windows.Input;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Controls.RetailersComponents
{
    public class SearchContentView : Grid
    {
        #region Constants

        /// <summary>
        /// Letter-index text shown for the Favorites group; SelectLetterCategory maps it back to
        /// AppResources.Favorites before looking up the group.
        /// </summary>
        private static readonly string _heartSymbol = "♡";

        #endregion

        #region Bindable properties

        public static readonly BindableProperty SelectRetailerCommandProperty = 
            BindableExtensions.Create<ICommand, SearchContentView>(nameof(SelectRetailerCommand));

        /// <summary>
        /// Executed with the tapped SimpleRetailerViewModel after tracking and after
        /// RetailerSelected has been raised.
        /// </summary>
        public ICommand SelectRetailerCommand
        { 
            get => (ICommand)GetValue(SelectRetailerCommandProperty);
            set => SetValue(SelectRetailerCommandProperty, value);
        }

        public static readonly BindableProperty IsSelectableProperty =
            BindableExtensions.Create<bool, SearchContentView>(nameof(IsSelectable));

        /// <summary>
        /// Passed to RetailerTemplateSelector; changing it rebuilds the retailer item template in
        /// OnPropertyChanged.
        /// </summary>
        public bool IsSelectable
        {
            get => (bool)GetValue(IsSelectableProperty);
            set => SetValue(IsSelectableProperty, value);
        }

        #endregion

        #region UI variables

        private readonly RecycleListView _lettersListView;

        private readonly RecycleListView _retailersListView;

        private readonly EmptySearchView _emptySearchView;

        /// <summary>
        /// Replaced on every scroll and on every letter jump, so _selectedLetter is cleared only
        /// after scroll events stop for the timer's period.
        /// </summary>
        private DralevikTimer _scrollingFinishedTimer;

        #endregion

        #region Event handlers

        public EventHandler<SearchTextEventArgs> RetailerSelected;

        public EventHandler<SearchTextEventArgs> LetterSelected;

        #endregion

        #region variables for listview scroll

        /// <summary>
        /// Last applied search, stored lower-cased; UpdateResult compares it case-insensitively to
        /// skip rebuilding for the same text.
        /// </summary>
        private string _currentSearch;

        /// <summary>
        /// Forces the first UpdateResult call to build the lists even when the search equals the
        /// initial empty string.
        /// </summary>
        private bool _isFirstLoading;

        private bool _isCashback;

        /// <summary>
        /// Non-null while a letter tap is scrolling the retailer list, so the appearing and
        /// disappearing handlers do not move the letter highlight during that jump.
        /// </summary>
        private IGroupedCategoryItem _selectedLetter;

        /// <summary>
        /// The current and previous scroll offsets; their difference gives the direction of the
        /// latest scroll, positive meaning down.
        /// </summary>
        private double _currentY;

        private double _previousY;

        #endregion

        /// <summary>
        /// Set while a loading overlay and a RetailersLoaded subscription are pending, so repeated
        /// calls during loading add neither a second time.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Locker for listview actions
        /// </summary>
        private readonly AsyncLocker _listViewLocker;

        /// <summary>
        /// Kept parallel to _groupedRetailers: one letter per group, in the same order, rebuilt on
        /// each update.
        /// </summary>
        private List<LetterViewModel> _lettersCategories;

        private List<GroupedCategoryItem<SimpleRetailerViewModel>> _groupedRetailers;

        #region Constructors

        public SearchContentView()
        {
            _currentSearch = string.Empty;
            _isFirstLoading = true;
            _listViewLocker = new AsyncLocker();

            RowSpacing = 0;
            ColumnSpacing = 0;
            Padding = new Thickness { Top = 10 };

            // The star column holds the retailer list; the fixed 50-unit column holds the letter
            // index.
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition {Width = GridLength.Star},
                new ColumnDefinition {Width = new GridLength(50)}
            };

            _emptySearchView = new EmptySearchView
            {
                IsVisible = false
            };

            _retailersListView = new RecycleListView
            {
                BackgroundColor = Color.White,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true,
                IsGroupingEnabled = true,
                
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemTemplate = new RetailerTemplateSelector(SelectRetailer, false),
                GroupHeaderTemplate = new DataTemplate(typeof(GroupRetailerCell))
            };
            _retailersListView.Effects.Add(new DisableRippleEffect());
            _retailersListView.Effects.Add(new DisableScrollViewBounceEffect());

            Children.Add(_retailersListView, 0, 0);

            _retailersListView.Scrolled += OnRetailersListScrolled;
            _retailersListView.ItemAppearing += OnRetailerItemAppearing;
            _retailersListView.ItemDisappearing += OnRetailerItemDisappearing;

            _lettersListView = new RecycleListView
            {
                BackgroundColor = Color.White,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = false,
                RowHeight = 40,
                ItemTemplate = new DataTemplate(CreateLetterCell)
            };

            _lettersListView.Effects.Add(new DisableRippleEffect());
            _lettersListView.Effects.Add(new DisableScrollViewBounceEffect());
            Children.Add(_lettersListView, 1, 0);

            // Added last and spanning both columns so it covers both lists when visible.
            Children.Add(_emptySearchView, 0, 0);
            SetColumnSpan(_emptySearchView, 2);
        }

        private object CreateLetterCell()
        {
            // Each letter cell calls back through the animated variant, so taps on the index
            // scroll with animation.
            return new LetterCell(SelectLetterCategoryAnimated);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the lists only when the search text (ignoring case), the cashback flag or the
        /// first-load state has changed, or when the empty view is showing. A change only to
        /// isShowFavorite or selectedRetailers does not trigger a rebuild.
        /// </summary>
        public void UpdateResult(string search, bool isCashback, IList<int> selectedRetailers = null, bool isShowFavorite = false)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (search == null)
                {
                    search = string.Empty;
                }

                if (Services.DependencyService.Container.Resolve<RetailerService>().IsRetailersLoading == false)
                {
                    if (string.Equals(search, _currentSearch, StringComparison.InvariantCultureIgnoreCase) == false ||
                        _isFirstLoading ||
                        _isCashback != isCashback ||
                        _emptySearchView.IsVisible)
                    {
                        // Stored lower-cased because the filter below matches against lower-cased
                        // retailer names; an empty search matches every retailer.
                        _currentSearch = search.ToLower();
                        _isCashback = isCashback;

                        var allRetailers = Services.DependencyService.Container.Resolve<RetailerService>().AvailableRetailers;

                        // A retailer counts as a favorite only when isShowFavorite is set and
                        // selectedRetailers is non-empty and holds its RegionalId;
                        // GetLetterCategory then puts it in the Favorites group regardless of its
                        // first letter.
                        var simpleRetailers = allRetailers
                            .Where(m => (isCashback == false ||
                                         m.Stake.IsCashbackAvailable()) &&
                                        m.Name.ToLower().Contains(_currentSearch))
                            .Select(r => new SimpleRetailerViewModel(r) {IsSelected = isShowFavorite && selectedRetailers != null && selectedRetailers.Any() && selectedRetailers.Contains(r.RegionalId)})
                            .GroupBy(GetLetterCategory)
                            .ToList();

                        var tempResult = new List<GroupedCategoryItem<SimpleRetailerViewModel>>();

                        _lettersCategories = new List<LetterViewModel>();

                        foreach (var group in simpleRetailers)
                        {
                            if (group.Any())
                            {
                                // The Favorites group is inserted at the front of both lists so
                                // their indexes stay aligned, and its heart letter starts out
                                // highlighted.
                                if (isShowFavorite && group.Key == AppResources.Favorites)
                                {
                                    tempResult.Insert(0, new GroupedCategoryItem<SimpleRetailerViewModel>(group.Key, group));
                                    _lettersCategories.Insert(0, new LetterViewModel(){Text = _heartSymbol, IsSelected = true});
                                }
                                else
                                {
                                    tempResult.Add(new GroupedCategoryItem<SimpleRetailerViewModel>(group.Key, group));
                                    _lettersCategories.Add(new LetterViewModel() {Text = group.Key});
                                }
                            }
                        }

                        // The field is assigned right away while the ItemsSource swap may wait on
                        // the lock, so the letter lookups below already see the new groups.
                        _groupedRetailers = tempResult.ToList();
                        SyncListViewChanges(() =>
                        {
                            _retailersListView.ItemsSource = _groupedRetailers;
                            _lettersListView.ItemsSource = _lettersCategories;
                        });

                        if (tempResult.Count == 0)
                        {
                            if (_emptySearchView.IsVisible == false)
                            {
                                _emptySearchView.AnimationName = AnimationSourceProvider.EmptySearchAnimationSource;
                                _emptySearchView.IsVisible = true;
                            }
                        }
                        else
                        {
                            _emptySearchView.IsVisible = false;
                        }

                        // Jumps to the group matching the search's first character. For example,
                        // "nike" looks for a group named "n" ignoring case and finds "N". The jump
                        // is not animated.
                        if (!string.IsNullOrWhiteSpace(search))
                        {
                            SelectLetterCategory(new LetterViewModel {Text = search[0].ToString() }, false);
                        }

                        _isFirstLoading = false;

                    }
                }
                else if (_isLoading == false)
                {
                    // Builds an overlay over both columns and waits for the service's
                    // RetailersLoaded event, then removes the overlay and calls UpdateResult again
                    // with the same arguments.
                    _isLoading = true;
                    var loadingView = new LoadingView();
                    var retailerService = Services.DependencyService.Container.Resolve<RetailerService>();
                    EventHandler onRetailersLoaded = null;
                    onRetailersLoaded = (sender, args) => DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                    {
                        // Runs once: the handler leaves the service, which outlives this view.
                        retailerService.RetailersLoaded -= onRetailersLoaded;
                        _isLoading = false;
                        _emptySearchView.IsVisible = false;
                        Children.Remove(loadingView);
                        UpdateResult(search, isCashback, selectedRetailers, isShowFavorite);
                    });
                    retailerService.RetailersLoaded += onRetailersLoaded;

                    Children.Add(loadingView, 0, 0);
                    SetColumnSpan(loadingView, 2);
                }
            });
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The selector receives IsSelectable when it is created, so a new one must be built
            // whenever the property changes.
            if (propertyName == IsSelectableProperty.PropertyName && _retailersListView != null)
            {
                 _retailersListView.ItemTemplate = new RetailerTemplateSelector(SelectRetailer, IsSelectable);
            }
        }

        #endregion

        #region Private methods

        private void OnRetailersListScrolled(object sender, ScrolledEventArgs args)
        {
            // Shifts the last offset into _previousY, so the item handlers can compare the two to
            // tell the scroll direction.
            _previousY = _currentY;
            _currentY = args.ScrollY;
            _scrollingFinishedTimer?.Dispose();
            _scrollingFinishedTimer = new DralevikTimer(state =>
            {
                _selectedLetter = null;
            },
            500);
        }

        /// <summary>
        /// When scrolling down and no letter jump is running, an appearing group header moves the
        /// highlight to the letter whose text equals the group name and scrolls the index to show
        /// it.
        /// </summary>
        private void OnRetailerItemAppearing(object sender, ItemVisibilityEventArgs args)
        {
            var categoryItem = args.Item as IGroupedCategoryItem;
            if ((_currentY - _previousY) > 0)
            {
                if (categoryItem != null && _selectedLetter == null)
                {
                    var idx = _lettersCategories.FirstOrDefault(l => l.IsSelected);
                    if (idx != null)
                    {
                        idx.IsSelected = false;
                    }

                    var appearedItem = _lettersCategories.FirstOrDefault(l => l.Text.Equals(categoryItem.GroupName));
                    if (appearedItem != null)
                    {
                        appearedItem.IsSelected = true;
                        SyncListViewChanges(() =>
                        {
                            _lettersListView.ScrollTo(appearedItem, ScrollToPosition.MakeVisible, false);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// When scrolling up, the disappearing item is checked against the first retailer of the
        /// group for the highlighted letter. If it matches, that group has left the view and the
        /// highlight moves to the preceding letter. For example, "C" highlighted becomes "B". At
        /// index 0 it stays on the current letter.
        /// </summary>
        private void OnRetailerItemDisappearing(object sender, ItemVisibilityEventArgs args)
        {
            if ((_currentY - _previousY) < 0)
            {
                if (_selectedLetter == null)
                {
                    var retailerViewModel = args.Item as SimpleRetailerViewModel;
                    if (retailerViewModel != null)
                    {
                        var currentGroup = _groupedRetailers.FirstOrDefault(x => x.GroupName.ToLower().Equals(_lettersCategories.FirstOrDefault(l => l.IsSelected)?.Text.ToLower()));
                        if (currentGroup != null && currentGroup[0] == retailerViewModel)
                        {
                            var idx = _lettersCategories.FirstOrDefault(l => l.IsSelected);
                            if (idx != null)
                            {
                                idx.IsSelected = false;
                            }

                            var currentItem = _lettersCategories.FirstOrDefault(l => l.Text.Equals(currentGroup.GroupName));
                            var currentIdx = _lettersCategories.IndexOf(idx);
                            var newSelectedItem = currentItem;
                            if (currentIdx - 1 >= 0)
                            {
                                newSelectedItem = _lettersCategories.ElementAt(currentIdx - 1);
                            }

                            if (newSelectedItem != null)
                            {
                                newSelectedItem.IsSelected = true;
                                SyncListViewChanges(() =>
                                {
                                    _lettersListView.ScrollTo(newSelectedItem, ScrollToPosition.MakeVisible, false);
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the action under the lock and keeps the lock for another 300 ms, so list updates
        /// and scrolls are spaced apart. Callers do not await it, so code after a call may run
        /// before the action does.
        /// </summary>
        private async void SyncListViewChanges(Action action)
        {
            using (await _listViewLocker.LockAsync())
            {
                action?.Invoke();
                await Task.Delay(300);
            }
        }

        private void SelectRetailer(SimpleRetailerViewModel retailerViewModel)
        {
            // Tracks the click under page "search" with the retailer's id and name, then notifies
            // listeners in this order: first the handler, then the command.
            var eventData = new Dictionary<string, string>
            {
                { "retailer_id", retailerViewModel.Id.ToString() },
                { "retailer", retailerViewModel.Name }
            };
            retailerViewModel.PageName = "search";
            retailerViewModel.TrackClickEvent("retailer", eventData);

            RetailerSelected?.Invoke(this, new SearchTextEventArgs(retailerViewModel.Name));
            SelectRetailerCommand?.Execute(retailerViewModel);
        }

        /// <summary>
        /// Tracks the tap and raises LetterSelected with the group name, for example Favorites for
        /// the heart. A tap on an already highlighted letter stops there. Otherwise it moves the
        /// highlight and centers the index, sets _selectedLetter to pause the scroll syncing and
        /// scrolls the retailer list to the group's first item. A timer then clears the pause.
        /// </summary>
        private void SelectLetterCategory(LetterViewModel letterViewModel, bool animated)
        {
            if (letterViewModel != null)
            {
                var letterViewModelText = letterViewModel.Text == _heartSymbol ? AppResources.Favorites : letterViewModel.Text;

                var eventData = new Dictionary<string, string>
                {
                    { "text", letterViewModelText }
                };
                letterViewModel.PageName = "search";
                letterViewModel.TrackClickEvent("letter", eventData);

                LetterSelected?.Invoke(this, new SearchTextEventArgs(letterViewModelText));

                var element = _groupedRetailers.FirstOrDefault(grouping => grouping.GroupName.ToLower().Equals(letterViewModelText.ToLower()));
                if (element != null && letterViewModel.IsSelected == false)
                {
                    var idx = _lettersCategories.FirstOrDefault(l => l.IsSelected);
                    if (idx != null)
                    {
                        idx.IsSelected = false;
                    }

                    var newLetterItem = _lettersCategories.FirstOrDefault(l => l.Text.Equals(letterViewModel.Text));
                    if (newLetterItem != null)
                    {
                        newLetterItem.IsSelected = true;
                        SyncListViewChanges(() =>
                        {
                            _lettersListView.ScrollTo(newLetterItem, ScrollToPosition.Center, animated.OnPlatform(false));
                        });
                    }

                    _selectedLetter = element;
                    SyncListViewChanges(() =>
                    {
                        _retailersListView.ScrollTo(element.FirstOrDefault(), element, ScrollToPosition.Start, animated.OnPlatform(false));
                    });
                    _scrollingFinishedTimer?.Dispose();
                    _scrollingFinishedTimer = new DralevikTimer(state =>
                        {
                            _selectedLetter = null;
                        },
                        500);
                }
            }
            else
            {
                // A null letter scrolls the retailer list back to the first item of the first
                // group, if there is one.
                SyncListViewChanges(() =>
                {
                    _retailersListView.ScrollTo(
                        _groupedRetailers.FirstOrDefault()?.FirstOrDefault(),
                        _groupedRetailers.FirstOrDefault(),
                        ScrollToPosition.Start,
                        animated.OnPlatform(false));
                });
            }
        }

        private void SelectLetterCategoryAnimated(LetterViewModel letterViewModel)
        {
            SelectLetterCategory(letterViewModel, true);    
        }

        /// <summary>
        /// Picks the group for a retailer. A favorite goes to Favorites. Otherwise the upper-cased
        /// first character decides: "adidas" goes to "A", "7eleven" to "123", and any character
        /// outside A–Z and 0–9 to "#".
        /// </summary>
        private string GetLetterCategory(SimpleRetailerViewModel item)
        {
            if (item.IsSelected)
            {
                return AppResources.Favorites;
            }

            var firstChar = item.Name.FirstCharToUpper().First();

            if (firstChar >= 'A' && firstChar <= 'Z')
            {
                return firstChar.ToString();
            }
                
            if (firstChar >= '0' && firstChar <= '9')
            {
                return "123";
            }

            return "#";
        }

        #endregion
    }
}
