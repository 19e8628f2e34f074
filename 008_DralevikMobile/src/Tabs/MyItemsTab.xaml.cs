/*
 * Shows the items tab as a grid of TagView tiles, and drives a separate collection control on iOS
 * and on Android for every layout change. The constructor reserves bottom room for the tab bar and
 * filter button. The view model calls back into the tab through four actions wired when the
 * binding context changes: scroll to top, toggle multiselect panels, show the long-press tooltip,
 * and resize the iOS footer. Size changes pick the column count. The appearing and disappearing
 * overrides keep _isOnScreen current, and the tooltip path reads it before and after its delays.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Controls;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("items")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyItemsTab : BaseHeaderedTab
    {
        /// <summary>
        /// Last width and height for which the column layout was applied; zero until the first
        /// usable size allocation.
        /// </summary>
        private double _width;
        private double _height;
        /// <summary>
        /// Limits the tooltip to one attempt per tab instance, separate from the persisted
        /// preference set when it is actually shown.
        /// </summary>
        private bool _isTooltipShowed;
        private bool _isOnScreen;

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private MyItemsViewModel ViewModel => BindingContext as MyItemsViewModel;

        public override bool TrackKeyboardState
        {
            get { return true; }
        }

        public MyItemsTab() : base(new HeaderTabSettings(
            isSortingVisible: true,
            isSearchVisible: true,
            isSearchOpened: true,
            isSelectVisible: false,
            isSelectAllScreen: false,
            searchPlaceholder: AppResources.SearchItems))
        {
            InitializeComponent();

            RefreshIndicator.Margin = new Thickness { Top = 100 };

            var safeArea = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();
            // Devices with a bottom safe-area inset get a taller tab bar: 86 instead of 56, so the
            // filter button's bottom margin becomes 96 or 66.
            int tabHeight = safeArea.Bottom > 0 ? 86 : 56;

            FilterButton.Margin = new Thickness(20, 0, 20, tabHeight + 10);
            // The bottom clearance is tab bar, plus 10, plus filter button height; iOS gets it as
            // a footer spacer and Android as content padding with a 100 top inset.
            if (Device.RuntimePlatform == Device.iOS)
            {
                IosTagsCollection.Footer = new BoxView
                {
                    HeightRequest = tabHeight + 10 + FilterButton.HeightRequest
                };
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                AndroidTagsCollection.ContentPadding = new Thickness(0d, 100, 0, tabHeight + 10 + FilterButton.HeightRequest);
            }
            CategoriesControl.IsMultipleSelectAvailable = false;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Wires the view model's callbacks only when the new context is a MyItemsViewModel;
            // any other context leaves earlier assignments in place.
            if (ViewModel != null)
            {
                ViewModel.SilentTagsUpdateAction = ScrollContentToTop;
                ViewModel.MultiselectActivatedAction = UpdatePanelsVisibility;
                ViewModel.ShowMultiselectTooltipAction = ShowMultiselectTooltip;
                ViewModel.TagsChangedAction = UpdateCollectionFooter;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Set after the base call and cleared before it in OnDisappearing, so the flag is
            // false for the whole teardown.
            _isOnScreen = true;
        }

        public override void OnDisappearing()
        {
            _isOnScreen = false;
            base.OnDisappearing();
        }

        protected override void ScrollContentToTop()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                IosTagsCollection.ScrollTo(0, -1, animate: true);
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                AndroidTagsCollection.ScrollTo(0);
            }
            // Resets the manual category flag and reports a zero offset to the shared scroll
            // handler, so header state follows the jump to the top.
            IsCategorySelectedManually = false;
            OnPageScrolled(this, new ScrolledEventArgs(0, -1));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Re-applies layout only for a non-zero size where both width and height differ from
            // the stored ones, as when rotating swaps them; a change in just one dimension is
            // ignored.
            if (width > 0 && height > 0 && width != _width && height != _height)
            {
                _width = width;
                _height = height;
                SetUIByOrientationMode(width > height);
            }
        }

        /// <summary>
        /// Turns the collection's scroll arguments into ScrolledEventArgs so one OnPageScrolled
        /// handler serves both the collection and the page.
        /// </summary>
        private void OnTagsCollectionScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            OnPageScrolled(sender, new ScrolledEventArgs(e.HorizontalOffset, e.VerticalOffset));
        }

        private void SetUIByOrientationMode(bool isLandscape)
        {
            // Groups the layout change into a single batch so the grid isn't laid out twice.
            BatchBegin();
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Phones always get 2 columns; other idioms get 5 in landscape and 4 in portrait,
                // for example a tablet at 1024×768 gets 5.
                IosTagsCollection.ItemsLayout = new GridItemsLayout(
                    Device.Idiom == TargetIdiom.Phone ? 2 : isLandscape ? 5 : 4,
                    ItemsLayoutOrientation.Vertical);
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                AndroidTagsCollection.Span = Device.Idiom == TargetIdiom.Phone ? 2 : isLandscape ? 5 : 4;
            }
            BatchCommit();
        }

        private void UpdatePanelsVisibility(bool isMultiselectActivated)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    // Multiselect shrinks the top spacer from 100 to 20, since search and
                    // categories are hidden below.
                    IosTagsCollection.Header = new BoxView
                    {
                        HeightRequest = isMultiselectActivated ? 20 : 100
                    };

                    var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
                    var safeArea = deviceInfoService.GetSafeArea();
                    MultiselectBar.HeightRequest = safeArea.Bottom > 0 ? 150 : 120;
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    // Android mirrors the iOS header change through top padding; the bottom
                    // padding here is a fixed 66 plus the filter button height. It also scrolls to
                    // the first item.
                    AndroidTagsCollection.ContentPadding = new Thickness(0, isMultiselectActivated ? 20 : 100, 0, 66 + FilterButton.HeightRequest);
                    AndroidTagsCollection.ScrollTo(0);
                }

                SetSearchHided(isMultiselectActivated);
                SetCategoriesHided(isMultiselectActivated);
            });
        }

        private void ShowMultiselectTooltip()
        {
            DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                // Runs only once per instance and only while the tab is visible; the collection
                // and search are disabled for the duration.
                if (!_isTooltipShowed && _isOnScreen)
                {
                    _isTooltipShowed = true;
                    SetCollectionIsEnabled(false);

                    var navigationService = DependencyService.Container.Resolve<INavigationService>();
                    PopupResult? result = null;

                    if (navigationService.CurrentPage is BaseContentPage currentPage)
                    {
                        var viewModel = BindingContext as MyItemsViewModel;
                        if (viewModel != null)
                        {
                            // Stops any pull-to-refresh indicator so it doesn't sit over the
                            // highlighted first item.
                            viewModel.IsRefreshing = false;
                        }

                        ScrollToTopWithoutAnimation();
                        await Task.Delay(5);
                        // Background loop that re-scrolls to the top every 50 ms until the tooltip
                        // returns a result, capped at 100 passes, about 5 seconds. It is not
                        // awaited, so the tooltip opens while it runs.
                        Task.Run(async () =>
                        {
                            for (var i = 0; i < 100 && !result.HasValue; i++)
                            {
                                await Task.Delay(50);
                                ScrollToTopWithoutAnimation();
                            }
                        })
                            .ConfigureAwait(false);

                        // The tab may have been left during the delay; if so it re-enables the
                        // collection and gives up without marking the tooltip as seen.
                        if (!_isOnScreen)
                        {
                            SetCollectionIsEnabled(true);
                            return Task.CompletedTask;
                        }

                        // Persisted before the tooltip opens, so it counts as shown even if the
                        // user leaves it mid-way.
                        SharedPreferences.IsItemsMultiselectTooltipShowed = true;
                        var tooltipService = DependencyService.Container.Resolve<ITooltipService>();
                        var parentVisibleElement = Device.RuntimePlatform == Device.iOS
                            ? (VisualElement)IosTagsCollection
                            : AndroidTagsCollection;
                        result = await tooltipService.ShowTooltip<TagView>(
                            currentPage,
                            parentVisibleElement,
                            new TooltipSettings
                            {
                                CornerRadius = 20,
                                ArrowHorizontalOptions = LayoutOptions.Center,
                                IconImageSource = "ic_tooltip_longpress",
                                Title = AppResources.MyItemsTooltipLongPressTitle,
                                Description = AppResources.MyItemsTooltipLongPressDescription,
                                RecognizeLongClickOnHighlightedArea = true
                            });
                    }

                    SetCollectionIsEnabled(true);

                    // A null result, when the current page isn't a BaseContentPage, matches
                    // neither branch, so nothing is tracked or triggered.
                    if (result == PopupResult.Skip || result == PopupResult.Close)
                    {
                        TrackClickEvent("close", "multiselect_tooltip");
                    }

                    if (result is PopupResult.Ok)
                    {
                        // Confirming the tooltip starts multiselect on the first tag.
                        ViewModel?.InvokeMultiselectActionOnFirstTag();
                    }
                }
                return Task.CompletedTask;
            });
        }

        private void ScrollToTopWithoutAnimation()
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    IosTagsCollection.ScrollTo(0, -1, animate: false);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    AndroidTagsCollection.ScrollTo(0);
                }
            });
        }

        private void SetCollectionIsEnabled(bool isEnabled)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    IosTagsCollection.IsScrollingEnabled = isEnabled;
                    IosTagsCollection.IsEnabled = isEnabled;
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    AndroidTagsCollection.IsScrollingEnabled = isEnabled;
                    AndroidTagsCollection.IsEnabled = isEnabled;
                }

                // Disabling also clears the search text, so the tooltip's first item is from the
                // unfiltered list.
                if (!isEnabled)
                {
                    SearchControl.Text = string.Empty;
                }

                SearchControl.IsEnabled = isEnabled;
            });
        }

        /// <summary>
        /// iOS only: sizes the footer so header, tag rows and footer together fill at least the
        /// collection height, keeping the bottom clearance. Example: 3 tags, 2 columns, 200 high
        /// tiles give 2 rows = 400. With height 800, header 100 and clearance 116 (56 + 10 + 50):
        /// 800 − 100 − 400 − 116 = 184, plus 116 gives a 300 footer. With 10 tags the rows total
        /// 1000, the remainder goes negative and is clamped to 0, so the footer is just 116.
        /// </summary>
        private async void UpdateCollectionFooter(int tagsCount)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Waits briefly before looking for a rendered TagView to measure; if none exists
                // yet, the footer is left unchanged.
                await Task.Delay(10);
                var tagView = GetFirstTagView(IosTagsCollection);
                if (tagView == null)
                    return;

                var tagViewHeight = tagView.HeightRequest + tagView.Margin.Top + tagView.Margin.Bottom;
                var gridItemsLayout = (GridItemsLayout)IosTagsCollection.ItemsLayout;
                var columnsCount = gridItemsLayout.Span;
                var tagsHeight = Math.Ceiling(tagsCount / (double)columnsCount) * tagViewHeight;
                var headerHeight = ((VisualElement)IosTagsCollection.Header).HeightRequest;
                var footerHeight = ((VisualElement)IosTagsCollection.Footer).HeightRequest;

                var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
                var safeArea = deviceInfoService.GetSafeArea();
                int tabHeight = safeArea.Bottom > 0 ? 86 : 56;
                var footerHeightToSet = IosTagsCollection.Height - headerHeight - tagsHeight - (tabHeight + 10 + FilterButton.HeightRequest);
                if (footerHeightToSet < 0)
                {
                    footerHeightToSet = 0;
                }
                footerHeightToSet += (tabHeight + 10 + FilterButton.HeightRequest);

                // Replaces the footer only when the height moves by more than 0.1, avoiding
                // needless re-layout from tiny rounding differences.
                if (Math.Abs(footerHeightToSet - footerHeight) > 0.1)
                {
                    IosTagsCollection.Footer = new BoxView
                    {
                        HeightRequest = footerHeightToSet
                    };
                }
            }
        }

        /// <summary>
        /// Searches depth-first, checking an element's direct children for a TagView before
        /// descending into each child in order. It uses ICustomChildren when the element implements
        /// it, otherwise LogicalChildren. It returns null when the subtree has no TagView.
        /// </summary>
        private TagView GetFirstTagView(Element parent)
        {
            TagView tagView = null;
            var children = (parent as ICustomChildren)?.GetCustomChildren() ?? parent.LogicalChildren;
            if (children.Any())
            {
                tagView = children.OfType<TagView>().FirstOrDefault();
                if (tagView != null)
                {
                    return tagView;
                }
                foreach (Element child in children)
                {
                    tagView = GetFirstTagView(child);
                    if (tagView != null)
                    {
                        return tagView;
                    }
                }
            }
            return tagView;
        }
    }
}
