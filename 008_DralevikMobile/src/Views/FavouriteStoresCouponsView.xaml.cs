/*
 * Builds a favourite-store coupons view in code, stacking an empty-state card, a store and coupon
 * section, and a loading indicator in one grid. Commands, lists and loading flags bind to this
 * view's own properties.
 */
using Autofac;
using Lottie.Forms;
using Plugin.Settings.Abstractions;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Converters;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouriteStoresCouponsView : ContentView
    {
        public FavouriteStoresCouponsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads styles and colours from application resources by key, so each key must exist at
        /// startup. Both item templates are handed their chain of ancestor elements through
        /// parentValues.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.Add("SelectionModeToBoolConverter", new SelectionModeToBoolConverter());
            Resources = resources;

            var rootGrid = new Grid();
            This = this;

            // Empty state: no favourite stores yet
            var emptyState = new PancakeView
            {
                HeightRequest = 120,
                Margin = new Thickness(20),
                Padding = new Thickness(20),
                IsVisible = false,
                BackgroundColor = (Color)Application.Current.Resources["LightGrayColor"]
            };
            emptyState.SetValue(PancakeView.BorderColorProperty, Color.FromHex("#ECECEC"));
            emptyState.SetValue(PancakeView.BorderThicknessProperty, 0.5f);
            emptyState.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(10));
            EmptyState = emptyState;

            var emptyStateGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 20
            };

            var promptGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(promptGrid, 0);

            var couponImage = new Image
            {
                WidthRequest = 55,
                HeightRequest = 55,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "favourite_coupon"
            };
            Grid.SetColumn(couponImage, 0);
            promptGrid.Children.Add(couponImage);

            var promptTexts = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0
            };
            Grid.SetColumn(promptTexts, 1);

            var addFavouritesLabel = new Label { FontSize = 18 };
            addFavouritesLabel.Style = (Style)Application.Current.Resources["SemiBoldPrimaryTextColorLabelStyle"];
            addFavouritesLabel.Text = (string)new TranslateExtension { Text = "AddYourFavoriteStores" }.ProvideValue(null);
            promptTexts.Children.Add(addFavouritesLabel);

            var accessCouponsLabel = new Label { FontSize = 14 };
            accessCouponsLabel.Style = (Style)Application.Current.Resources["LightSecondaryTextColorLabelStyle"];
            accessCouponsLabel.Text = (string)new TranslateExtension { Text = "ToAccessTheirLatestCoupons" }.ProvideValue(null);
            promptTexts.Children.Add(accessCouponsLabel);

            promptGrid.Children.Add(promptTexts);
            emptyStateGrid.Children.Add(promptGrid);

            var addStoresButton = new Frame
            {
                HeightRequest = 44,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                CornerRadius = 5,
                HasShadow = false
            };
            Grid.SetRow(addStoresButton, 1);
            addStoresButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "DynamicMainBlueColor");

            var addStoresContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            addStoresContent.Children.Add(new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "ic_add_white"
            });

            var addStoresLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            addStoresLabel.Style = (Style)Application.Current.Resources["SemiBoldWhiteTextColorLabelStyle"];
            addStoresLabel.Text = (string)new TranslateExtension { Text = "AddStores" }.ProvideValue(null);
            addStoresContent.Children.Add(addStoresLabel);

            addStoresButton.Content = addStoresContent;
            emptyStateGrid.Children.Add(addStoresButton);

            // Transparent overlay that makes the whole card tappable
            var emptyStateOverlay = new BoxView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(emptyStateOverlay, 0);
            Grid.SetRowSpan(emptyStateOverlay, 2);
            var emptyStateTap = new TapGestureRecognizer();
            emptyStateTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AddCommand", source: this));
            emptyStateOverlay.GestureRecognizers.Add(emptyStateTap);
            emptyStateGrid.Children.Add(emptyStateOverlay);

            emptyState.Content = emptyStateGrid;
            rootGrid.Children.Add(emptyState);

            // State with favourite stores
            var hasDataState = new StackLayout();
            HasDataState = hasDataState;

            var title = new Label
            {
                Padding = new Thickness(20, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start
            };
            Title = title;
            if (Device.RuntimePlatform == Device.iOS)
                title.FontSize = 24;
            else if (Device.RuntimePlatform == Device.Android)
                title.FontSize = 22;
            title.LineBreakMode = LineBreakMode.TailTruncation;
            title.Style = (Style)Application.Current.Resources["ExtraBoldPrimaryTextColorLabelStyle"];
            title.Text = (string)new TranslateExtension { Text = "YourStoresCoupons" }.ProvideValue(null);
            hasDataState.Children.Add(title);

            var retailersCouponsSection = new StackLayout { IsVisible = false };
            RetailersCouponsSection = retailersCouponsSection;

            var storesGrid = new Grid
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            storesGrid.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsCouponsLoading", source: this));
            storesGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = 70 }
            };

            var storesCollection = new CollectionView
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem
            };
            storesCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ItemsSource", source: this));
            storesCollection.SelectionMode = SelectionMode.Multiple;
            storesCollection.Header = new BoxView { WidthRequest = 60 };
            storesCollection.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);

            var storesTemplate = new DataTemplate();
            var storesTemplateLoader = new StoreItemTemplate
            {
                parentValues = new object[] { storesTemplate, storesCollection, storesGrid, retailersCouponsSection, hasDataState, rootGrid, this },
                root = this
            };
            ((IDataTemplate)storesTemplate).LoadTemplate = storesTemplateLoader.LoadDataTemplate;
            storesCollection.ItemTemplate = storesTemplate;
            storesGrid.Children.Add(storesCollection);

            var addStoreGrid = new Grid { HorizontalOptions = LayoutOptions.Start };

            var fadeBox = new BoxView
            {
                WidthRequest = 60,
                HeightRequest = 90
            };
            Grid.SetRow(fadeBox, 0);
            var fadeBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            fadeBrush.GradientStops.Add(new GradientStop(Color.White, 0f));
            fadeBrush.GradientStops.Add(new GradientStop(Color.FromHex("#FAFFFFFF"), 0.5f));
            fadeBrush.GradientStops.Add(new GradientStop(Color.Transparent, 1f));
            fadeBox.Background = fadeBrush;
            addStoreGrid.Children.Add(fadeBox);

            var addStoreImage = new Image
            {
                WidthRequest = 50,
                HeightRequest = 50,
                Margin = new Thickness(0, 10),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(addStoreImage, 0);
            addStoreImage.SetDynamicResource(Image.SourceProperty, "DynamicAddFavoriteStoreImageName");
            var addStoreTap = new TapGestureRecognizer();
            addStoreTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AddCommand", source: this));
            addStoreImage.GestureRecognizers.Add(addStoreTap);
            addStoreGrid.Children.Add(addStoreImage);

            storesGrid.Children.Add(addStoreGrid);
            retailersCouponsSection.Children.Add(storesGrid);

            var couponsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var couponsContainer = new StackLayout();

            var couponsListView = new ScrollView
            {
                BackgroundColor = Color.White,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            CouponsListView = couponsListView;
            couponsListView.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsCouponsLoading", source: this));
            couponsListView.Orientation = ScrollOrientation.Horizontal;

            var couponsStack = new StackLayout();
            couponsStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("CouponsList", source: this));
            couponsStack.Orientation = StackOrientation.Horizontal;

            var couponsTemplate = new DataTemplate();
            var couponsTemplateLoader = new CouponItemTemplate
            {
                parentValues = new object[] { couponsTemplate, couponsStack, couponsListView, couponsContainer, couponsGrid, retailersCouponsSection, hasDataState, rootGrid, this },
                root = this
            };
            ((IDataTemplate)couponsTemplate).LoadTemplate = couponsTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(couponsStack, couponsTemplate);

            couponsListView.Content = couponsStack;
            couponsContainer.Children.Add(couponsListView);

            // Notice shown when there are no coupons
            var noCoupons = new PancakeView
            {
                Margin = new Thickness(20, 5, 20, 20),
                Padding = new Thickness(20),
                BackgroundColor = Color.White
            };
            noCoupons.SetValue(PancakeView.BorderColorProperty, Color.FromHex("#ECECEC"));
            noCoupons.SetValue(PancakeView.BorderThicknessProperty, 0.5f);
            noCoupons.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(10));
            noCoupons.SetValue(PancakeView.HasShadowProperty, true);
            noCoupons.SetValue(PancakeView.PointShadowOffsetProperty, new Point(0, 6));
            noCoupons.SetValue(PancakeView.ShadowColorProperty, Color.Black);
            noCoupons.SetValue(PancakeView.ShadowCornerRadiusProperty, new CornerRadius(10));
            noCoupons.SetValue(PancakeView.ShadowOpacityProperty, 0.07f);
            NoCoupons = noCoupons;

            var noCouponsContent = new StackLayout { Spacing = 20 };

            var noCouponsLabel = new Label
            {
                Margin = new Thickness(40, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };
            noCouponsLabel.Style = (Style)Application.Current.Resources["SemiBoldPrimaryTextColorLabelStyle"];
            noCouponsLabel.Text = (string)new TranslateExtension { Text = "NoFavouriteCouponsText" }.ProvideValue(null);
            noCouponsContent.Children.Add(noCouponsLabel);

            var gotItButton = new Frame
            {
                HeightRequest = 36,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            gotItButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "DynamicMainBlueColor");
            gotItButton.CornerRadius = 5;
            gotItButton.HasShadow = false;
            var gotItTap = new TapGestureRecognizer();
            gotItTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GotItCommand", source: this));
            gotItButton.GestureRecognizers.Add(gotItTap);

            var gotItContent = new StackLayout
            {
                Padding = new Thickness(40, 5),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            var gotItLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            gotItLabel.Style = (Style)Application.Current.Resources["SemiBoldWhiteTextColorLabelStyle"];
            gotItLabel.Text = (string)new TranslateExtension { Text = "GotIt" }.ProvideValue(null);
            gotItContent.Children.Add(gotItLabel);

            gotItButton.Content = gotItContent;
            noCouponsContent.Children.Add(gotItButton);
            noCoupons.Content = noCouponsContent;
            couponsContainer.Children.Add(noCoupons);
            couponsGrid.Children.Add(couponsContainer);
            retailersCouponsSection.Children.Add(couponsGrid);
            hasDataState.Children.Add(retailersCouponsSection);

            // Loading state
            var fullLoading = new StackLayout
            {
                Padding = new Thickness(0, 20),
                Spacing = 5
            };
            FullLoading = fullLoading;

            fullLoading.Children.Add(new AnimationView
            {
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Animation = AnimationSourceProvider.LoadingIndicatorAnimationSource,
                RepeatMode = RepeatMode.Reverse,
                Speed = 1.7f
            });

            var loadingLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };
            loadingLabel.Style = (Style)Application.Current.Resources["RegularSecondaryLabelStyle"];
            loadingLabel.Text = (string)new TranslateExtension { Text = "LoadingYourCoupons" }.ProvideValue(null);
            fullLoading.Children.Add(loadingLabel);

            hasDataState.Children.Add(fullLoading);
            rootGrid.Children.Add(hasDataState);

            Content = rootGrid;
        }
    }
}
