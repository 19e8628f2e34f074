/*
 * Builds the items tab's view tree in code: a tag grid inside a pull-to-refresh view, plus a
 * filter button, loading indicator, multiselect bar and skeleton placeholder. OnPlatform picks the
 * iOS or the Android collection view. Everything binds by property name to the page's binding
 * context, and static resources are looked up on the page first, then on the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grid = Xamarin.Forms.Grid;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("items")]
    public partial class MyItemsTab : BaseHeaderedTab
    {
        private ExtendedCollectionView IosTagsCollection;
        private MyItemsCollectionView AndroidTagsCollection;
        private RoundFabButton FilterButton;
        private CustomActivityIndicator RefreshIndicator;
        private Grid MultiselectBar;

        public MyItemsTab()
        {
            InitializeComponent();
        }

        private void OnTagsCollectionScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // The header menu closes once the vertical offset passes the last visible index plus
            // one; for example, offset 10 with last index 7 closes it.
            if (e.VerticalOffset > e.LastVisibleItemIndex + 1)
                CloseHeaderMenu();
        }

        private void InitializeComponent()
        {
            SetBinding(VisualElement.IsEnabledProperty,
                new Binding("IsInitializing", converter: (IValueConverter)GetStaticResource("BooleanInverter")));
            BackgroundColor = Color.White;

            IosTagsCollection = new ExtendedCollectionView
            {
                StyleId = "IosTagsCollection",
                ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
                RemainingItemsThreshold = 3,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    Span = new OnIdiom<int> { Phone = 2, Tablet = 4 }
                },
                Header = new BoxView { HeightRequest = 100, Color = Color.Transparent },
                ItemTemplate = new DataTemplate(new TagItemTemplateLoader { root = this }.LoadDataTemplate)
            };
            IosTagsCollection.SetBinding(VisualElement.IsVisibleProperty, "HasItems");
            IosTagsCollection.SetBinding(ItemsView.ItemsSourceProperty, "Tags");
            IosTagsCollection.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, "LoadMoreItemsCommand");
            IosTagsCollection.Scrolled += OnTagsCollectionScrolled;

            AndroidTagsCollection = new MyItemsCollectionView
            {
                StyleId = "AndroidTagsCollection",
                Span = new OnIdiom<int> { Phone = 2, Tablet = 4 }
            };
            AndroidTagsCollection.SetBinding(VisualElement.IsVisibleProperty, "HasItems");
            AndroidTagsCollection.SetBinding(MyItemsCollectionView.ItemsSourceProperty, "Tags");
            AndroidTagsCollection.SetBinding(MyItemsCollectionView.LoadMoreCommandProperty, "LoadMoreItemsCommand");
            AndroidTagsCollection.Scrolled += OnTagsCollectionScrolled;

            var tagsCollection = new OnPlatform<View>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { Device.iOS }, Value = IosTagsCollection },
                    new On { Platform = new List<string> { Device.Android }, Value = AndroidTagsCollection }
                }
            };

            var refreshView = new RefreshView
            {
                RefreshColor = Color.Transparent,
                Content = tagsCollection
            };
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshItemsCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");

            FilterButton = new RoundFabButton
            {
                StyleId = "FilterButton",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Style = (Style)GetStaticResource("InactiveSortButtonColor")
            };
            FilterButton.SetBinding(RoundFabButton.CommandProperty, "FilterByCommand");
            FilterButton.SetValue(RoundFabButton.IconProperty, ImageSource.FromFile("sort_tool"));
            FilterButton.Triggers.Add(new DataTrigger(typeof(RoundFabButton))
            {
                Binding = new Binding("IsAnyFiltersSelected"),
                Value = true,
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = GetStaticResource("ActiveSortButtonColor") } }
            });
            FilterButton.Triggers.Add(new DataTrigger(typeof(RoundFabButton))
            {
                Binding = new Binding("IsAnyFiltersSelected"),
                Value = false,
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = GetStaticResource("InactiveSortButtonColor") } }
            });
            FilterButton.Triggers.Add(new DataTrigger(typeof(RoundFabButton))
            {
                Binding = new Binding("IsMultiselectModeEnabled"),
                Value = true,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            FilterButton.Triggers.Add(new DataTrigger(typeof(RoundFabButton))
            {
                Binding = new Binding("IsMultiselectModeEnabled"),
                Value = false,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });

            RefreshIndicator = new CustomActivityIndicator
            {
                StyleId = "RefreshIndicator",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            RefreshIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");

            var multiselectBackground = new BoxView
            {
                Margin = new Thickness(0, 53, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumnSpan(multiselectBackground, 4);
            multiselectBackground.SetDynamicResource(VisualElement.BackgroundColorProperty, "DynamicMainBlueColor");

            var selectedItemsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Style = (Style)GetStaticResource("SemiBoldPrimaryTextColorLabelStyle"),
                TextColor = (Color)GetStaticResource("KarmaPrimaryTextColor")
            };
            selectedItemsLabel.SetBinding(Label.TextProperty, "SelectedItemsState");

            var separator = new BoxView
            {
                WidthRequest = 0.5,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)GetStaticResource("KarmaSeparatorColor")
            };

            var selectAllLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = (Style)GetStaticResource("SemiBoldPrimaryTextColorLabelStyle"),
                TextColor = (Color)GetStaticResource("KarmaMainBlueColor")
            };
            selectAllLabel.SetBinding(Label.TextProperty, "SelectedAllItemsState");
            var selectAllTap = new TapGestureRecognizer();
            selectAllTap.SetBinding(TapGestureRecognizer.CommandProperty, "MultiselectSelectAllCommand");
            selectAllLabel.GestureRecognizers.Add(selectAllTap);

            var spacer = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var cancelLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = (Style)GetStaticResource("SemiBoldPrimaryTextColorLabelStyle"),
                Text = Translate("Cancel"),
                TextColor = (Color)GetStaticResource("KarmaMainBlueColor")
            };
            var cancelTap = new TapGestureRecognizer();
            cancelTap.SetBinding(TapGestureRecognizer.CommandProperty, "MultiselectCloseCommand");
            cancelLabel.GestureRecognizers.Add(cancelTap);

            var statusStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children = { selectedItemsLabel, separator, selectAllLabel, spacer, cancelLabel }
            };

            var statusBar = new PancakeView
            {
                HeightRequest = 51,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(20, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
                Content = statusStack
            };
            Grid.SetColumnSpan(statusBar, 4);
            statusBar.SetBinding(VisualElement.IsVisibleProperty, "IsMultiselectStatusBarVisible");
            statusBar.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(0));
            statusBar.SetValue(PancakeView.ElevationProperty, 2);
            statusBar.SetValue(PancakeView.HasShadowProperty, true);
            statusBar.SetValue(PancakeView.ShadowColorProperty, Color.Black);
            statusBar.SetValue(PancakeView.ShadowCornerRadiusProperty, new CornerRadius(10));
            statusBar.SetValue(PancakeView.ShadowOpacityProperty, 0.15f);

            var addToListButton = new MultiselectButton
            {
                Title = Translate("AddToList"),
                Margin = new Thickness(10, 59, 10, 0)
            };
            Grid.SetColumn(addToListButton, 0);
            addToListButton.SetBinding(MultiselectButton.CommandProperty, "MultiselectAddToListCommand");
            addToListButton.SetValue(MultiselectButton.ButtonImageSourceProperty, "ic_multiselect_addtolist");

            var fulfillButton = new MultiselectButton
            {
                Title = Translate("Fulfill"),
                Margin = new Thickness(10, 59, 10, 0)
            };
            Grid.SetColumn(fulfillButton, 1);
            fulfillButton.SetBinding(MultiselectButton.CommandProperty, "MultiselectFulfillCommand");
            fulfillButton.SetValue(MultiselectButton.ButtonImageSourceProperty, "ic_multiselect_fulfill");

            var muteButton = new MultiselectButton
            {
                Title = Translate("Mute"),
                Margin = new Thickness(10, 59, 10, 0)
            };
            Grid.SetColumn(muteButton, 2);
            muteButton.SetBinding(MultiselectButton.CommandProperty, "MultiselectMuteCommand");
            muteButton.SetValue(MultiselectButton.ButtonImageSourceProperty, "ic_multiselect_mute");

            var deleteButton = new MultiselectButton
            {
                Title = Translate("Delete"),
                Margin = new Thickness(10, 59, 10, 0)
            };
            Grid.SetColumn(deleteButton, 3);
            deleteButton.SetBinding(MultiselectButton.CommandProperty, "MultiselectDeleteCommand");
            deleteButton.SetValue(MultiselectButton.ButtonImageSourceProperty, "ic_multiselect_delete");

            MultiselectBar = new Grid
            {
                StyleId = "MultiselectBar",
                HeightRequest = 120,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                ColumnSpacing = 0,
                RowSpacing = 0,
                TranslationY = 1,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Children = { multiselectBackground, statusBar, addToListButton, fulfillButton, muteButton, deleteButton }
            };
            MultiselectBar.SetBinding(VisualElement.IsVisibleProperty, "IsMultiselectModeEnabled");

            var skeletonAnimation = ((IMarkupExtension<Skeleton.Animations.BaseAnimation>)new Skeleton.Extensions.DefaultAnimationExtension
            {
                Source = Skeleton.Animations.AnimationTypes.Fade
            }).ProvideValue(null);

            var skeletonBox = new BoxView
            {
                HeightRequest = 33,
                Margin = new Thickness(10, 50, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                CornerRadius = new CornerRadius(10)
            };
            skeletonBox.SetBinding(VisualElement.IsVisibleProperty, "IsInitializing");
            skeletonBox.SetValue(Skeleton.Skeleton.AnimationProperty, skeletonAnimation);
            skeletonBox.SetValue(Skeleton.Skeleton.BackgroundColorProperty, (Color)GetStaticResource("MiddleGrayColor"));
            skeletonBox.SetBinding(Skeleton.Skeleton.IsBusyProperty, "IsInitializing");
            skeletonBox.SetValue(Skeleton.Skeleton.IsParentProperty, false);

            var rootGrid = new Grid
            {
                RowSpacing = 0,
                Children = { refreshView, FilterButton, RefreshIndicator, MultiselectBar, skeletonBox }
            };

            Container = rootGrid;
        }

        private object GetStaticResource(string key)
        {
            // Resources may be null, so the page dictionary is checked only when present before
            // falling back.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
