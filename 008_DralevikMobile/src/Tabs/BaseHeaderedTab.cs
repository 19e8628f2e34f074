/*
 * Builds a tab whose page sits under a header made of an optional search bar and an optional
 * categories strip, plus an empty-search animation and an optional autocomplete overlay, all laid
 * out in one four-row grid. The settings passed to the constructor decide which of these views are
 * created. Bindings are attached only once the BindingContext changes to a
 * BaseHeaderedTabViewModel. Page scrolling slides the header controls up to a parked offset, and a
 * timer restarted on each scroll later snaps them fully shown or fully parked. Focusing the search
 * entry fades the overlay in; cancel, a retailer pick or a silent reappearance fade it out, and
 * each fade aborts the other by its animation key.
 */
using System;
using System.Linq;
using Autofac;
using Lottie.Forms;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Controls.RetailersComponents;
using Dralevik.Mobile.Converters;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    public abstract class BaseHeaderedTab : ScrollableTab
    {
        /// <summary>
        /// Animation handles for Commit and AbortAnimation; the two search keys let a show abort a
        /// running hide and the reverse.
        /// </summary>
        private const string HEADER_ANIMATION_KEY = "HEADER_ANIMATION_KEY";
        private const string SEARCH_CONTENT_SHOWING = "SEARCH_CONTENT_SHOWING";
        private const string SEARCH_CONTENT_HIDING = "SEARCH_CONTENT_HIDING";

        /// <summary>
        /// The header controls always sit between 0 (fully shown) and this offset (parked);
        /// scroll-driven movement is clamped to it.
        /// </summary>
        private const double PARKED_HEADER_TRANSLATION = -50;

        private ContentView _containerView;
        private StackLayout _emptySearchStack;
        private Label _emptyLabel;
        private Button _cancelSearchButton;
        private AnimationView _searchAnimationView;
        private SearchContentView _searchContentView;

        /// <summary>
        /// Entry text captured when the overlay opens; cancel and a silent reappearance write it
        /// back, discarding what was typed meanwhile.
        /// </summary>
        private string _previousSearch;
        /// <summary>
        /// Disposed and recreated with a 400 interval on every scroll event, so the snapping
        /// callback follows the most recent scroll.
        /// </summary>
        private DralevikTimer _showHeaderControlTimer;

        /// <summary>
        /// Set by subclasses through SetSearchHided and SetCategoriesHided; a true value collapses
        /// the row to 0 even when the settings enable that control.
        /// </summary>
        private bool _isSearchHided;
        private bool _isCategoriesHided;

        private RowDefinition _searchRowDefinition;
        private RowDefinition _categoriesRowDefinition;

        /// <summary>
        /// Resolves the device safe area on every read: 56 when the bottom inset is 0 or less, 86
        /// otherwise. It lifts the empty-search stack and keeps the overlay clear of the bottom
        /// bar.
        /// </summary>
        private int BottomBarHeight => Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Bottom <= 0
            ? 56
            : 86;

        /// <summary>
        /// When the tab itself is a cashback tab, the || short-circuits and SearchControl is not
        /// read; otherwise the search bar must exist.
        /// </summary>
        private bool IsCashbackRetailers => TabSettings.IsCashbackRetailers ||
                                            SearchControl.SelectedFilter == AutocompleteFilter.Cashback;
        /// <summary>
        /// Null when the binding context is any other type; InitializeBindings then binds nothing.
        /// </summary>
        private BaseHeaderedTabViewModel ViewModel => BindingContext as BaseHeaderedTabViewModel;

        /// <summary>
        /// Base for the header row heights: the search row is 100 - 66 = 34, and the categories row
        /// is 64 with search or 47 without.
        /// </summary>
        protected const int HEADER_HEIGHT = 100;
        protected const int FULL_PADDING = 100;
        protected const int PADDING_WITHOUT_CATEGORIES = 54;

        /// <summary>
        /// Stays true until the hide fade finishes, because IsVisible is cleared only in that
        /// animation's finished callback.
        /// </summary>
        protected bool IsAutocompleteVisible => _searchContentView != null && _searchContentView.IsVisible;
        protected bool IsCategorySelectedManually { get; set; }
        /// <summary>
        /// Last non-negative scroll offset, used for the per-event delta and to force the header
        /// fully shown near the top.
        /// </summary>
        protected double PreviousPageScrollY;

        protected CategoryItemViewModel PreviousCategory;

        protected Grid GridContent { get; private set; }
        protected HeaderTabSettings TabSettings { get; }

        protected CategoriesControl CategoriesControl { get; private set; }
        protected SearchEntryView SearchControl { get; private set; }
        protected StackLayout SearchLayout { get; private set; }

        /// <summary>
        /// Page content supplied by subclasses; its host spans all four grid rows, so it scrolls
        /// beneath the header controls.
        /// </summary>
        public View Container
        {
            get => _containerView.Content;
            set => _containerView.Content = value;
        }

        /// <summary>
        /// Every view is built here from the settings, so they must be final before construction;
        /// bindings wait for OnBindingContextChanged.
        /// </summary>
        protected BaseHeaderedTab(HeaderTabSettings settings)
        {
            TabSettings = settings;
            InitializeBaseComponents();
        }

        private void InitializeBaseComponents()
        {
            _containerView = new ContentView();

            // Covers the top three rows and fades content scrolling under the header;
            // InputTransparent lets taps reach the content below.
            var gradientView = new GradientView
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 20,
                Colors = new[] { Color.White, Color.FromRgba(255d, 255d, 255d, 0.8), Color.Transparent },
                ColorsPositions = new float[] { 0, 0.5f, 1 },
                InputTransparent = true
            };

            _searchAnimationView = new AnimationView
            {
                WidthRequest = 65,
                HeightRequest = 65,
                RepeatMode = RepeatMode.Reverse
            };

            // Raised by the bottom bar height so that the centred animation and text look centred
            // in the area above the bar.
            _emptySearchStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                InputTransparent = true,
                TranslationY = -BottomBarHeight
            };

            _emptyLabel = new Label
            {
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                FontSize = 18,
                Margin = new Thickness(32, 30, 32, 0),
                HorizontalTextAlignment = TextAlignment.Center
            };

            _emptySearchStack.Children.Add(_searchAnimationView);
            _emptySearchStack.Children.Add(_emptyLabel);

            // 34 when search is enabled and not hidden, otherwise 0; SetSearchHided recomputes the
            // same expression.
            _searchRowDefinition = new RowDefinition
            {
                Height = TabSettings.IsSearchVisible && !_isSearchHided ? HEADER_HEIGHT - 66 : 0
            };

            // For example, categories with search gives 100 - 36 = 64 and without search 100 - 53
            // = 47; disabled or hidden gives 0.
            _categoriesRowDefinition = new RowDefinition
            {
                Height = TabSettings.IsCategoriesVisible && !_isCategoriesHided
                    ? TabSettings.IsSearchVisible ? HEADER_HEIGHT - 36 : HEADER_HEIGHT - 53
                    : 0
            };

            // Rows in order: search, categories, a fixed 30, and a star row that takes the
            // remaining height.
            GridContent = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    _searchRowDefinition,
                    _categoriesRowDefinition,
                    new RowDefinition
                    {
                        Height = 30
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Star
                    }
                }
            };

            // Children are added back to front, so this order sets the z-order: content, gradient,
            // categories, empty stack, overlay, and the search bar last, which keeps the search
            // bar above the open overlay.
            GridContent.Children.Add(_containerView, 0, 1, 0, 4);
            GridContent.Children.Add(gradientView, 0, 1, 0, 3);

            if (TabSettings.IsCategoriesVisible)
            {
                CategoriesControl = new CategoriesControl
                {
                    Margin = 0,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };

                // Goes into the categories row, bottom-aligned so it sits just above the page
                // content.
                GridContent.Children.Add(CategoriesControl, 0, 1);
            }

            // Placed in the star row, below the header rows.
            GridContent.Children.Add(_emptySearchStack, 0, 3);

            if (TabSettings.IsAutocompleteEnabled)
            {
                // Starts hidden and transparent; the 54 top padding leaves the search bar
                // uncovered, since the bar is added later and draws above it.
                _searchContentView = new SearchContentView
                {
                    IsVisible = false,
                    Opacity = 0,
                    BackgroundColor = Color.White,
                    Padding = new Thickness
                    {
                        Top = 54
                    },
                    Margin = new Thickness
                    {
                        Bottom = BottomBarHeight
                    }
                };
                _searchContentView.RetailerSelected += OnRetailerSelected;
                GridContent.Children.Add(_searchContentView, 0, 1, 0, 4);
            }

            if (TabSettings.IsSearchVisible)
            {
                SearchControl = new SearchEntryView
                {
                    Margin = new Thickness(12, 0),
                    Placeholder = TabSettings.SearchEntryPlaceholder,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                SearchControl.Cleared += OnSearchEntryCleared;
                SearchControl.EntryTextChanged += OnEntryTextChanged;
                // Focusing the entry is what opens the overlay.
                SearchControl.EntryFocused += (sender, args) => { TryToShowSearchView(); };
                // Re-queries the overlay with the current text so that the newly chosen filter
                // takes effect at once.
                SearchControl.FilterTapped += (sender, args) =>
                {
                    TrackClickEvent(SearchControl.SelectedFilter.GetDescription());
                    _searchContentView.UpdateResult(SearchControl.Text, IsCashbackRetailers);
                };

                _cancelSearchButton = new Button
                {
                    Style = ResourcesHelper.GetResource<Style>("RegularMainBlueTextColorLabelStyle"),
                    Text = AppResources.Cancel,
                    IsVisible = false,
                    FontSize = DeviceExtensions
                        .OnPlatform(14, 12),
                    WidthRequest = DeviceExtensions
                        .OnPlatform(46, 40),
                    Margin = new Thickness(0, 0, 10, 0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End
                };
                // Cancel puts back the text captured when the overlay opened, then fades the
                // overlay out.
                _cancelSearchButton.Clicked += (sender, args) =>
                {
                    TrackClickEvent("cancel");
                    SearchControl.Text = _previousSearch;
                    TryToHideSearchView();
                };

                SearchLayout = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                SearchLayout.Children.Add(SearchControl);
                SearchLayout.Children.Add(_cancelSearchButton);
                GridContent.Children.Add(SearchLayout, 0, 1, 0, 1);
            }

            Content = GridContent;
        }

        /// <summary>
        /// Runs on every binding context change; paths are property names resolved against the new
        /// context, and PreviousCategory is reset to the first category or null.
        /// </summary>
        private void InitializeBindings()
        {
            if (ViewModel != null)
            {
                PreviousCategory = ViewModel.Categories?.FirstOrDefault();

                // Each control is bound only when its setting created it, since the fields are
                // null otherwise.
                if (TabSettings.IsAutocompleteEnabled)
                {
                    _searchContentView.SetBinding(SearchContentView.SelectRetailerCommandProperty,
                        nameof(ViewModel.SelectRetailerCommand));
                }

                if (TabSettings.IsSearchVisible)
                {
                    SearchControl.SetBinding(SearchEntryView.TextProperty, nameof(ViewModel.SearchText),
                        BindingMode.TwoWay);
                    SearchControl.SetBinding(SearchEntryView.SearchCommandProperty, nameof(ViewModel.SearchCommand));
                    SearchControl.SetBinding(SearchEntryView.TextChangedCommandProperty,
                        nameof(ViewModel.AutocompleteCommand));
                }

                if (TabSettings.IsCategoriesVisible)
                {
                    CategoriesControl.SetBinding(CategoriesControl.CategoriesItemsSourceProperty,
                        nameof(ViewModel.Categories));
                    CategoriesControl.SetBinding(CategoriesControl.SelectCommandProperty,
                        nameof(ViewModel.SelectCategoryCommand));
                    CategoriesControl.SetBinding(CategoriesControl.IsVisibleProperty,
                        nameof(ViewModel.IsCategoryVisible));
                    CategoriesControl.CategoryTapped += OnCategoryTapped;
                }

                _emptySearchStack.SetBinding(IsVisibleProperty, nameof(ViewModel.IsEmptySearchAnimationVisible));
                _emptyLabel.SetBinding(Label.TextProperty, nameof(ViewModel.EmptySearchText));

                _searchAnimationView.SetBinding(AnimationView.AnimationProperty,
                    nameof(ViewModel.SearchResultAnimation));

                // Animates exactly while the empty-search stack is shown, since both read the same
                // view model flag.
                _searchAnimationView.SetBinding(AnimationView.IsAnimatingProperty,
                    nameof(ViewModel.IsEmptySearchAnimationVisible));

                // The converter hides the animation view whenever no animation is set.
                _searchAnimationView.SetBinding(IsVisibleProperty,
                    nameof(ViewModel.SearchResultAnimation),
                    converter: new StringIsNotNullConverter());
            }
        }

        /// <summary>
        /// Requires search to be enabled in the settings, because SearchControl and SearchLayout
        /// are only created then.
        /// </summary>
        protected void SetSearchHided(bool hided)
        {
            _isSearchHided = hided;
            SearchControl.IsVisible = !hided;
            SearchLayout.IsVisible = !hided;
            _searchRowDefinition.Height = TabSettings.IsSearchVisible && !_isSearchHided ? HEADER_HEIGHT - 66 : 0;
        }

        /// <summary>
        /// Requires categories to be enabled, because CategoriesControl is only created then; the
        /// height rule matches the constructor's.
        /// </summary>
        protected void SetCategoriesHided(bool hided)
        {
            _isCategoriesHided = hided;
            CategoriesControl.IsVisible = !hided;
            _categoriesRowDefinition.Height = TabSettings.IsCategoriesVisible && !_isCategoriesHided
                ? TabSettings.IsSearchVisible ? HEADER_HEIGHT - 36 : HEADER_HEIGHT - 53
                : 0;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            InitializeBindings();
        }

        /// <summary>
        /// With the overlay open, reappearing closes it instead of running the base behaviour,
        /// restoring the earlier text and resetting the view model when search exists.
        /// </summary>
        public override void OnSilentAppearing()
        {
            if (IsAutocompleteVisible)
            {
                if (TabSettings.IsSearchVisible)
                {
                    SearchControl.Text = _previousSearch;
                    ViewModel.GoToDefaultState();
                }

                TryToHideSearchView();
            }
            else
            {
                base.OnSilentAppearing();
            }
        }

        /// <summary>
        /// Moves the header by the scroll delta. Example: previous 100, now 130, header at -10
        /// gives -40; a further 20 would give -60, clamped to -50. Scrolling back gives a negative
        /// delta that moves it toward 0, capped there. After a manual category tap, only positive
        /// deltas move the header. A negative scroll offset resets it to fully shown.
        /// </summary>
        protected void OnPageScrolled(object sender, ScrolledEventArgs e)
        {
            CanScrollContentToTop = true;

            if (TabSettings.IsSearchVisible)
            {
                var scrollY = e.ScrollY;
                if (scrollY >= 0)
                {
                    var scrollDif = scrollY - PreviousPageScrollY;

                    var translationY = SearchLayout.TranslationY - scrollDif;

                    if (translationY > 0)
                    {
                        translationY = 0;
                    }

                    if (!IsCategorySelectedManually || scrollDif > 0)
                    {
                        translationY = translationY < PARKED_HEADER_TRANSLATION
                            ? PARKED_HEADER_TRANSLATION
                            : translationY;
                        UpdateHeaderControlsTranslationY(translationY);
                    }

                    PreviousPageScrollY = scrollY;
                }
                else
                {
                    PreviousPageScrollY = 0;
                    UpdateHeaderControlsTranslationY(0);
                }
            }

            // Every scroll event restarts the snap timer, so snapping waits for scrolling to
            // pause.
            if (TabSettings.IsSearchVisible)
            {
                UpdateShowHeaderControlTimer();
            }
        }

        protected virtual void OnCategoryTapped(object sender, EventArgs e)
        {
            IsCategorySelectedManually = true;
        }

        /// <summary>
        /// Disposing first keeps only one pending snap callback alive.
        /// </summary>
        private void UpdateShowHeaderControlTimer()
        {
            _showHeaderControlTimer?.Dispose();
            _showHeaderControlTimer = new DralevikTimer(_ => ShowOrHideHeaderControls(), 400);
        }

        /// <summary>
        /// Snaps a half-moved header. For example, at -35 with a scroll offset of 200 it animates
        /// to -50; at -20, or at any offset of 50 or less, it animates to 0. Headers already at 0
        /// or -50 are left alone. The animation is posted to the main thread because it changes
        /// views, and it runs 250 ms in 16 ms steps. The manual-tap flag is cleared either way.
        /// </summary>
        private void ShowOrHideHeaderControls()
        {
            var animationTranslation = Math.Abs(SearchLayout.TranslationY) < 30
                ? 0
                : PARKED_HEADER_TRANSLATION;

            animationTranslation = PreviousPageScrollY <= 50 ? 0 : animationTranslation;

            if (SearchLayout.TranslationY != PARKED_HEADER_TRANSLATION &&
                SearchLayout.TranslationY != 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var animation = new Animation(UpdateHeaderControlsTranslationY,
                        SearchLayout.TranslationY,
                        animationTranslation);

                    animation.Commit(this, HEADER_ANIMATION_KEY, 16, 250);
                });
            }

            IsCategorySelectedManually = false;
        }

        /// <summary>
        /// Applies the same offset to both header controls so that they move as one block.
        /// </summary>
        private void UpdateHeaderControlsTranslationY(double translationY)
        {
            if (TabSettings.IsSearchVisible)
            {
                SearchLayout.TranslationY = translationY;
            }

            if (TabSettings.IsCategoriesVisible)
            {
                CategoriesControl.TranslationY = translationY;
            }
        }

        /// <summary>
        /// Aborts a pending fade-out, then, only if the overlay is hidden, fades it in over 300 ms
        /// and refreshes its results once the fade completes. The text is captured here, before any
        /// further edits, for cancel to restore. The filter is shown except on tabs configured for
        /// cashback.
        /// </summary>
        private void TryToShowSearchView()
        {
            if (TabSettings.IsAutocompleteEnabled)
            {
                if (this.AnimationIsRunning(SEARCH_CONTENT_HIDING))
                {
                    this.AbortAnimation(SEARCH_CONTENT_HIDING);
                }

                if (!_searchContentView.IsVisible)
                {
                    var animation = new Animation(delta => { _searchContentView.Opacity = delta; }, 0, 1);
                    animation.Commit(this, SEARCH_CONTENT_SHOWING, 16, 300,
                        finished: (d, b) =>
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                _searchContentView.UpdateResult(SearchControl.Text, IsCashbackRetailers);
                            });
                        });

                    _previousSearch = SearchControl.Text;
                    ViewModel.IsAutoCompleteShowing = true;
                    _searchContentView.IsVisible = true;
                    _cancelSearchButton.IsVisible = true;
                    SearchControl.IsVisibleFilter = !TabSettings.IsCashbackRetailers;
                }
            }
        }

        /// <summary>
        /// Aborts a pending fade-in, then fades the overlay out over 250 ms. The view model flag,
        /// cancel button and filter change at once, while IsVisible flips only after the fade, so
        /// IsAutocompleteVisible stays true until then.
        /// </summary>
        private void TryToHideSearchView()
        {
            if (TabSettings.IsAutocompleteEnabled)
            {
                if (this.AnimationIsRunning(SEARCH_CONTENT_SHOWING))
                {
                    this.AbortAnimation(SEARCH_CONTENT_SHOWING);
                }

                if (_searchContentView.IsVisible)
                {
                    var animation = new Animation(delta => { _searchContentView.Opacity = delta; }, 1, 0);
                    animation.Commit(this, SEARCH_CONTENT_HIDING, 16, 250,
                        finished: (d, b) =>
                        {
                            Device.BeginInvokeOnMainThread(() => { _searchContentView.IsVisible = false; });
                        });

                    ViewModel.IsAutoCompleteShowing = false;
                    _cancelSearchButton.IsVisible = false;
                    SearchControl.IsVisibleFilter = false;
                }
            }
        }

        /// <summary>
        /// Refreshes when the new text is non-empty, or when non-empty text was cleared while the
        /// overlay was open, so clearing shows the empty-query results; other changes on a closed
        /// overlay are ignored.
        /// </summary>
        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (TabSettings.IsAutocompleteEnabled)
            {
                if (!string.IsNullOrEmpty(args.NewTextValue) ||
                    (!string.IsNullOrEmpty(args.OldTextValue) && _searchContentView.IsVisible))
                {
                    _searchContentView.UpdateResult(SearchControl.Text, IsCashbackRetailers);
                }
            }
        }

        /// <summary>
        /// Records the click, then runs the view model's clear-all command only if it exists and
        /// reports that it can execute.
        /// </summary>
        private void OnSearchEntryCleared(object sender, EventArgs args)
        {
            TrackClickEvent("clear");
            if (ViewModel.ClearAllSearchCommand != null && ViewModel.ClearAllSearchCommand.CanExecute(null))
            {
                ViewModel.ClearAllSearchCommand.Execute(null);
            }
        }

        /// <summary>
        /// Picking a retailer closes the overlay and removes focus from the entry.
        /// </summary>
        private void OnRetailerSelected(object sender, SearchTextEventArgs args)
        {
            TryToHideSearchView();
            SearchControl.Unfocus();
        }
    }
}
