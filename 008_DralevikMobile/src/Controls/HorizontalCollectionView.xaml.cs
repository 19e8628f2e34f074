/*
 * Shows a titled, horizontally scrolling CollectionView with a page indicator and optional "see
 * all" and "see more" entry points, built on a Grid defined in XAML. Bindable property changes are
 * forwarded to the named XAML elements in OnPropertyChanged, except CollectionSideSpacing, which
 * has its own change callback. A new ItemsSource, or change events from an observable one, refresh
 * both the see-more footer and the page indicator count. Scroll events estimate an item width and
 * turn the horizontal offset into the indicator's selected column. Taps on the title, see-all
 * elements and footer share one recognizer that runs SeeAllCommand and reports which element was
 * tapped to the parent tab's binding context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    public partial class HorizontalCollectionView : Grid
    {
        public static readonly BindableProperty TitleProperty = BindableExtensions.Create<string, HorizontalCollectionView>(nameof(Title), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SubTitleProperty = BindableExtensions.Create<string, HorizontalCollectionView>(nameof(SubTitle), propertyChanged: null, bindingMode: BindingMode.OneWay);

        /// <summary>
        /// Typed as ICollection because the see-more rule, the page count and the scroll math all
        /// read Count.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableExtensions.Create<ICollection, HorizontalCollectionView>(nameof(ItemsSource), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ItemTemplateProperty = BindableExtensions.Create<DataTemplate, HorizontalCollectionView>(nameof(ItemTemplate), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SeeMorePaddingProperty = BindableExtensions.Create<Thickness, HorizontalCollectionView>(nameof(SeeMorePadding), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty HeightOfContentScrollProperty = BindableExtensions.Create<int, HorizontalCollectionView>(nameof(HeightOfContentScroll), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SeeAllCommandProperty = BindableExtensions.Create<ICommand, HorizontalCollectionView>(nameof(SeeAllCommand), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SeeAllCommandParameterProperty = BindableExtensions.Create<object, HorizontalCollectionView>(nameof(SeeAllCommandParameter), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty HeaderHeightProperty = BindableExtensions.Create<double, HorizontalCollectionView>(nameof(HeaderHeight), propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty FooterHeightProperty = BindableExtensions.Create<double, HorizontalCollectionView>(nameof(FooterHeight), propertyChanged: null, bindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to true, so dots are counted unless a caller turns them off.
        /// </summary>
        public static readonly BindableProperty IsPageIndicatorVisibleProperty = BindableExtensions.Create<bool, HorizontalCollectionView>(nameof(IsPageIndicatorVisible), defaultValue: true, propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ShiftItemTemplateForShadowProperty = BindableExtensions.Create<bool, HorizontalCollectionView>(nameof(ShiftItemTemplateForShadow), defaultValue: false, propertyChanged: null, bindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SpacingBetwenTitleAndContentProperty = BindableExtensions.Create<double, HorizontalCollectionView>(nameof(SpacingBetwenTitleAndContent), defaultValue: 15d, propertyChanged: null, bindingMode: BindingMode.OneWay);

        /// <summary>
        /// Rows in each horizontal column of the grid layout; every page count and column
        /// computation divides by it, starting from a default of 1.
        /// </summary>
        public static readonly BindableProperty ItemsCountInLayoutProperty = BindableExtensions.Create<int, HorizontalCollectionView>(nameof(ItemsCountInLayout), defaultValue: 1, propertyChanged: null, bindingMode: BindingMode.OneWay);

        /// <summary>
        /// Unlike the other properties, this one reacts through a static change callback rather
        /// than the OnPropertyChanged override.
        /// </summary>
        public static readonly BindableProperty CollectionSideSpacingProperty = BindableExtensions.Create<int, HorizontalCollectionView>(nameof(CollectionSideSpacing), defaultValue: 0, bindingMode: BindingMode.OneWay, propertyChanged: OnCollectionSideSpacingPropertyChanged);

        /// <summary>
        /// Shared by the title, see-all image, see-all label and footer, so its Command and
        /// CommandParameter are set once and serve all four.
        /// </summary>
        private readonly TapGestureRecognizer _seeAllTapGestureRecognizer;

        /// <summary>
        /// Holds a column index, not an item index; the scroll handler uses it to tell forward from
        /// backward scrolling when no measured item width is available.
        /// </summary>
        private int _previousFirstVisibleItem;
        /// <summary>
        /// Kept across scroll events so a later event without a measurable item can reuse the last
        /// known width.
        /// </summary>
        private double _lastCalculatedAverageItemWidth;
        /// <summary>
        /// Set once in the constructor; later changes to the feature configuration are not picked
        /// up by this instance.
        /// </summary>
        private bool _isSeeMoreButtonFeatureEnabled;

        /// <summary>
        /// Sum of content, footer and header heights, e.g. 200 + 40 + 30 = 270.
        /// </summary>
        public double FullHeight => HeightOfContentScroll + FooterHeight + HeaderHeight;

        /// <summary>
        /// Exposes the XAML-named CollectionView so callers can reach it directly.
        /// </summary>
        public CollectionView CollectionView => Collection;

        public Label TitleView => TitleLabel;

        public int CollectionSideSpacing
        {
            get => (int)GetValue(CollectionSideSpacingProperty);
            set => SetValue(CollectionSideSpacingProperty, value);
        }

        public int ItemsCountInLayout
        {
            get => (int)GetValue(ItemsCountInLayoutProperty);
            set => SetValue(ItemsCountInLayoutProperty, value);
        }

        public double SpacingBetwenTitleAndContent
        {
            get => (double)GetValue(SpacingBetwenTitleAndContentProperty);
            set => SetValue(SpacingBetwenTitleAndContentProperty, value);
        }

        public bool ShiftItemTemplateForShadow
        {
            get => (bool)GetValue(ShiftItemTemplateForShadowProperty);
            set => SetValue(ShiftItemTemplateForShadowProperty, value);
        }

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICollection ItemsSource
        {
            get => (ICollection)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public Thickness SeeMorePadding
        {
            get => (Thickness)GetValue(SeeMorePaddingProperty);
            set => SetValue(SeeMorePaddingProperty, value);
        }

        public int HeightOfContentScroll
        {
            get => (int)GetValue(HeightOfContentScrollProperty);
            set => SetValue(HeightOfContentScrollProperty, value);
        }

        public ICommand SeeAllCommand
        {
            get => (ICommand)GetValue(SeeAllCommandProperty);
            set => SetValue(SeeAllCommandProperty, value);
        }

        public object SeeAllCommandParameter
        {
            get => GetValue(SeeAllCommandParameterProperty);
            set => SetValue(SeeAllCommandParameterProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            // InvalidateLayout runs only when the CLR setter is used; a binding writes through
            // SetValue, and then only the Margin update in OnPropertyChanged happens.
            set
            {
                SetValue(HeaderHeightProperty, value);
                InvalidateLayout();
            }
        }

        public double FooterHeight
        {
            get => (double)GetValue(FooterHeightProperty);
            set => SetValue(FooterHeightProperty, value);
        }

        public bool IsPageIndicatorVisible
        {
            get => (bool)GetValue(IsPageIndicatorVisibleProperty);
            set => SetValue(IsPageIndicatorVisibleProperty, value);
        }

        public HorizontalCollectionView()
        {
            InitializeComponent();
            // Created after InitializeComponent because the handler compares the sender against
            // the named XAML elements.
            _seeAllTapGestureRecognizer = new TapGestureRecognizer();

            _seeAllTapGestureRecognizer.Tapped += (sender, args) =>
            {
                var element = (VisualElement)sender;
                var tab = element.GetParentTab();
                // If the element has no parent tab, analytic is null and no click event is
                // tracked; the command still runs through the recognizer.
                var analytic = (ExtendedBindableObject)tab?.BindingContext;
                // Stays null when the sender matches none of the four known elements.
                string elementLocationHorizontalCollectionView = null;
                if (element == TitleLabel)
                {
                    elementLocationHorizontalCollectionView = "title";
                }
                else if (element == SeeAllImage || element == SeeAllLabel)
                {
                    elementLocationHorizontalCollectionView = "see_all";
                }
                else if (element == FooterView)
                {
                    elementLocationHorizontalCollectionView = "see_more";
                }
                var title = TitleLabel.Text;
                analytic?.TrackClickEvent(elementLocationHorizontalCollectionView, title, null);
            };

            TitleLabel.GestureRecognizers.Add(_seeAllTapGestureRecognizer);
            SeeAllImage.GestureRecognizers.Add(_seeAllTapGestureRecognizer);
            SeeAllLabel.GestureRecognizers.Add(_seeAllTapGestureRecognizer);
            FooterView.GestureRecognizers.Add(_seeAllTapGestureRecognizer);
            // Applied once here with the current value, and again whenever ItemsCountInLayout
            // changes.
            Collection.ItemsLayout = new GridItemsLayout(ItemsCountInLayout, ItemsLayoutOrientation.Horizontal);
            Collection.Scrolled += OnCollectionViewScrolled;

            // The feature counts as enabled when the configuration service returns any model for
            // it; the async call is waited on synchronously inside the constructor.
            _isSeeMoreButtonFeatureEnabled = Services.DependencyService.Container.Resolve<FeaturesConfigurationService>().GetFeatureAsync<SeeMoreButtonFeatureModel>().Result != null;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == TitleProperty.PropertyName)
            {
                TitleLabel.Text = Title;
                // Title acts as the fallback command parameter, so a title change refreshes it
                // unless an explicit parameter is set.
                _seeAllTapGestureRecognizer.CommandParameter = SeeAllCommandParameter ?? Title;
            }
            else if (propertyName == ItemsSourceProperty.PropertyName)
            {
                // Collection.ItemsSource still holds the previous source at this point because it
                // is replaced only below; that is what lets the old handler be detached before the
                // new one is attached.
                if (Collection.ItemsSource is INotifyCollectionChanged oldNotifyCollection)
                {
                    oldNotifyCollection.CollectionChanged -= OnCollectionChanged;
                }

                if (ItemsSource is INotifyCollectionChanged notifyCollection)
                {
                    notifyCollection.CollectionChanged += OnCollectionChanged;
                }

                Collection.ItemsSource = ItemsSource;
                // Both refreshes read the new ItemsSource count, so they run after it is in place.
                UpdateSeeMoreVisibility();
                SetPageIndicatorCount();
            }
            else if (propertyName == ItemTemplateProperty.PropertyName)
            {
                Collection.ItemTemplate = ItemTemplate;
            }
            else if (propertyName == SeeMorePaddingProperty.PropertyName && _isSeeMoreButtonFeatureEnabled)
            {
                FooterView.Padding = SeeMorePadding;
            }
            else if (propertyName == HeightOfContentScrollProperty.PropertyName)
            {
                // Batching groups the height change into one layout update of the inner
                // collection.
                Collection.BatchBegin();
                Collection.HeightRequest = HeightOfContentScroll;
                Collection.BatchCommit();
            }
            else if (propertyName == HeaderHeightProperty.PropertyName)
            {
                // The header height is applied as a top margin on the whole control rather than as
                // a row height.
                Margin = new Thickness(0, HeaderHeight, 0, 0);
            }
            else if (propertyName == FooterHeightProperty.PropertyName)
            {
                FooterRowDefinition.Height = new GridLength(FooterHeight);
            }
            else if (propertyName == SeeAllCommandProperty.PropertyName)
            {
                _seeAllTapGestureRecognizer.Command = SeeAllCommand;
                // With the see-more feature enabled, the footer takes the place of these elements,
                // so they stay hidden even when a command is set.
                SeeAllLabel.IsVisible = SeeAllImage.IsVisible = SeeAllCommand != null && !_isSeeMoreButtonFeatureEnabled;
                UpdateSeeMoreVisibility();
            }
            else if (propertyName == SeeAllCommandParameterProperty.PropertyName)
            {
                // Title is the fallback parameter. Title changes also refresh it.
                _seeAllTapGestureRecognizer.CommandParameter = SeeAllCommandParameter ?? Title;
            }
            else if (propertyName == IsPageIndicatorVisibleProperty.PropertyName)
            {
                SetPageIndicatorCount();
            }
            else if (propertyName == ShiftItemTemplateForShadowProperty.PropertyName)
            {
                // Any change of this property, true or false, spans the collection across four
                // rows.
                SetRowSpan(Collection, 4);
            }
            else if (propertyName == SpacingBetwenTitleAndContentProperty.PropertyName)
            {
                BatchBegin();
                SpacingBetwenTitleAndContentRow.Height = SpacingBetwenTitleAndContent;
                BatchCommit();
            }
            else if (propertyName == ItemsCountInLayoutProperty.PropertyName)
            {
                // A new layout object is required because the span is passed to GridItemsLayout's
                // constructor.
                Collection.ItemsLayout = new GridItemsLayout(ItemsCountInLayout, ItemsLayoutOrientation.Horizontal);
            }
        }

        private static void OnCollectionSideSpacingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HorizontalCollectionView control)
            {
                control.UpdateCollectionSideSpacing();
            }
        }

        /// <summary>
        /// The left box view's width request sets the gap before the first item.
        /// </summary>
        private void UpdateCollectionSideSpacing()
        {
            LeftCollectionSpacingBoxView.WidthRequest = CollectionSideSpacing;
        }

        private void UpdateSeeMoreVisibility()
        {
            // All three must hold: a command, the enabled feature, and more than 19 items; a null
            // source gives a null count, which compares false.
            var isVisible = SeeAllCommand != null && _isSeeMoreButtonFeatureEnabled && ItemsSource?.Count > 19;
            FooterView.IsVisible = isVisible;
            // A width request of 0 collapses the footer so it takes no horizontal space, while -1
            // returns it to automatic sizing.
            FooterView.WidthRequest = isVisible ? -1 : 0;
        }

        /// <summary>
        /// Adds, removes and resets all change the item count, so the footer and the page count are
        /// recomputed on any event.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            UpdateSeeMoreVisibility();
            SetPageIndicatorCount();
        }

        private void OnCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            var cellCount = (double)ItemsCountInLayout;
            // Total columns, rounded up; e.g. 7 items at 2 per column gives ceil(3.5) = 4.
            var columnCounter = (int)Math.Ceiling(ItemsSource.Count / cellCount);
            // Off iOS the item index is lowered by one before being converted to a column; e.g. on
            // iOS index 5 with 2 rows gives ceil(2.5) = 3.
            var firstVisibleColumn = (int)Math.Ceiling((Device.RuntimePlatform == Device.iOS ? e.FirstVisibleItemIndex : e.FirstVisibleItemIndex - 1) / cellCount);
            var lastVisibleColumn = (int)Math.Ceiling((Device.RuntimePlatform == Device.iOS ? e.LastVisibleItemIndex : e.LastVisibleItemIndex - 1) / cellCount);
            // End alignment is chosen when the first visible column is the indicator's
            // second-to-last page or the last visible column equals the last item index; otherwise
            // snapping aligns to the start.
            var snapPointsAlignment = firstVisibleColumn == PageIndicator.Count - 2 || lastVisibleColumn == ItemsSource.Count - 1
                ? SnapPointsAlignment.End
                : SnapPointsAlignment.Start;
            // Takes the first logical child that is neither the header nor the footer as a sample
            // item for measuring width.
            var itemWithContent = CollectionView?.LogicalChildren?.FirstOrDefault(o => o != CollectionView.Header && o != CollectionView.Footer);
            if (itemWithContent is VisualElement visualItemWithContent && visualItemWithContent.Width > 0)
            {
                _lastCalculatedAverageItemWidth = visualItemWithContent.Width;
            }
            else if (_previousFirstVisibleItem != firstVisibleColumn)
            {
                var isForward = firstVisibleColumn > _previousFirstVisibleItem;
                _previousFirstVisibleItem = firstVisibleColumn;
                // Going forward the offset is divided by the columns already passed, going
                // backward by one more; at column 0 the control width is split over the visible
                // columns instead.
                _lastCalculatedAverageItemWidth = (itemWithContent as VisualElement)?.Width ??
                    (firstVisibleColumn != 0 ?
                        e.HorizontalOffset / (firstVisibleColumn + (isForward ? 0 : 1)) :
                        Width / lastVisibleColumn);
            }
            var paddingLeftCenterItem = _lastCalculatedAverageItemWidth / 2;
            // Spreads the space left beside one item over all columns; e.g. width 400, item 200, 4
            // columns gives 50.
            var distance = (double) (Width - _lastCalculatedAverageItemWidth) / columnCounter;
            // At the very start with no measured item, the correction is dropped so the first
            // column stays selected.
            if (itemWithContent == null && firstVisibleColumn == 0)
            {
                distance = 0;
            }
            // e.g. distance 50, offset 300, item width 200: (50 × 1.5 + 100) / 200 = 0.875,
            // rounded to 1, so the selected column moves one past the first visible one.
            var multiplier = (int)Math.Round((distance * (e.HorizontalOffset / _lastCalculatedAverageItemWidth) + paddingLeftCenterItem) / _lastCalculatedAverageItemWidth);
            var columnIndex = firstVisibleColumn + multiplier;
            // Clamped so the index never goes past the last page, e.g. 3 when there are 4 columns.
            if (columnIndex > columnCounter - 1)
            {
                columnIndex = columnCounter - 1;
            }
            PageIndicator.SelectedIndex = columnIndex;
            // Snapping is updated on each scroll event, so the alignment follows the current
            // position.
            CollectionViewLayout.SnapPointsAlignment = snapPointsAlignment;
        }

        private void SetPageIndicatorCount()
        {
            if (ItemsSource != null)
            {
                // A single item or a hidden indicator yields zero pages, which removes the dots.
                var itemsCount = IsPageIndicatorVisible ? (ItemsSource.Count <= 1 ? 0 : ItemsSource.Count) : 0;
                // Integer ceiling division: 7 items at 2 per column gives (7 + 1) / 2 = 4 pages.
                PageIndicator.Count = (itemsCount + ItemsCountInLayout - 1) / ItemsCountInLayout;
            }
            else
            {
                // With no source there is nothing to page through, so the indicator is emptied.
                PageIndicator.Count = 0;
            }
        }
    }
}
