/*
 * Builds the home tab's view tree in code, binding each section to view-model properties by name.
 * The section stack and a loading animation swap visibility on IsInitializing; a top indicator
 * shows while IsRefreshing.
 */
using Lottie.Forms;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.TemplateSelectors;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("home")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeTab : BaseHeaderedTab
    {
        /// <summary>
        /// Points to this tab so two See All bindings read their commands from its BindingContext.
        /// </summary>
        private HomeTab RootTab;
        private ScrollView MainScrollView;
        private StackLayout MainContainer;
        private HorizontalCollectionView FavoriteTagsSection;
        private HorizontalCollectionView LastSavedSection;
        private AnimationView InitializingAnimation;

        private void InitializeComponent()
        {
            RootTab = this;

            var refreshView = new RefreshView
            {
                BackgroundColor = Color.Transparent,
                RefreshColor = Color.Transparent
            };
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshItemsCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");

            MainScrollView = new ScrollView
            {
                BackgroundColor = Color.Transparent,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };

            var contentGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };

            MainContainer = new StackLayout { Spacing = 20d };
            MainContainer.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsInitializing", converter: (IValueConverter)GetStaticResource("BooleanInverter")));

            var welcomeLabel = new Label
            {
                Margin = new Thickness(20d, 15d, 20d, 0d),
                FontSize = 16d,
                Style = (Style)GetStaticResource("SemiBoldPrimaryTextColorLabelStyle")
            };
            welcomeLabel.SetBinding(Label.TextProperty, "WelcomeTitle");
            MainContainer.Children.Add(welcomeLabel);

            var favouriteStoresCoupons = new FavouriteStoresCouponsView();
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.AddCommandProperty, "AddRetailerToFavouritesCommand");
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.CouponsListProperty, "FavouriteCouponsList");
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.GotItCommandProperty, "GotItCommand");
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.ItemsSourceProperty, "FavouriteRetailers");
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.SelectCommandProperty, "SelectFavouriteRetailerCommand");
            favouriteStoresCoupons.SetBinding(FavouriteStoresCouponsView.StateProperty, "FavouriteRetailersState");
            MainContainer.Children.Add(favouriteStoresCoupons);

            var getStartedSection = new HorizontalCollectionView();
            getStartedSection.Title = Translate("GetStarted");
            getStartedSection.SetBinding(VisualElement.IsVisibleProperty, "IsGetStartedVideosVisible");
            getStartedSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 140);
            getStartedSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "GetStartedVideos");
            getStartedSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            getStartedSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadGetStartedVideoTemplate));
            MainContainer.Children.Add(getStartedSection);

            var newSalesSection = new HorizontalCollectionView();
            newSalesSection.Title = Translate("StealsDeals");
            newSalesSection.SetBinding(VisualElement.IsVisibleProperty, "IsNewSalesVisible");
            newSalesSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 227);
            newSalesSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "NewSales");
            newSalesSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            newSalesSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.NewSales);
            newSalesSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 25d));
            newSalesSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            newSalesSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadNewSaleTemplate));
            MainContainer.Children.Add(newSalesSection);

            FavoriteTagsSection = new HorizontalCollectionView();
            FavoriteTagsSection.Title = Translate("Favorites");
            FavoriteTagsSection.SetBinding(VisualElement.IsVisibleProperty, "IsFavoriteTagsVisible");
            FavoriteTagsSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 170);
            FavoriteTagsSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "FavoriteTags");
            FavoriteTagsSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty,
                new Binding("BindingContext.SeeAllFavoriteTagsCommand", source: RootTab));
            FavoriteTagsSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 10d, 10d, 25d));
            FavoriteTagsSection.SetValue(HorizontalCollectionView.SpacingBetwenTitleAndContentProperty, 0d);
            FavoriteTagsSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            FavoriteTagsSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadFavoriteTagTemplate));
            MainContainer.Children.Add(FavoriteTagsSection);

            var couponsSection = new HorizontalCollectionView();
            couponsSection.Title = Translate("CouponsAndDeals");
            couponsSection.SetBinding(VisualElement.IsVisibleProperty, "IsPopularCouponsVisible");
            couponsSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 222);
            couponsSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "PopularCoupons");
            couponsSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllCouponsCommand");
            couponsSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 10d, 10d, 25d));
            couponsSection.SetValue(HorizontalCollectionView.SpacingBetwenTitleAndContentProperty, 10d);
            couponsSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            var couponTemplateSelector = new CouponTemplateSelector();
            couponTemplateSelector.CouponTemplate = new DataTemplate(LoadCouponTemplate);
            couponTemplateSelector.AdvertisementTemplate = new DataTemplate(LoadAdvertisementTemplate);
            couponsSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, couponTemplateSelector);
            MainContainer.Children.Add(couponsSection);

            LastSavedSection = new HorizontalCollectionView();
            LastSavedSection.Title = Translate("LastSaved");
            LastSavedSection.SetBinding(VisualElement.IsVisibleProperty, "IsLastSavedTagsVisible");
            LastSavedSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 170);
            LastSavedSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "LastSavedTags");
            LastSavedSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty,
                new Binding("BindingContext.SeeAllLastSavedTagsCommand", source: RootTab));
            LastSavedSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 10d, 10d, 25d));
            LastSavedSection.SetValue(HorizontalCollectionView.SpacingBetwenTitleAndContentProperty, 0d);
            LastSavedSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            LastSavedSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadLastSavedTagTemplate));
            MainContainer.Children.Add(LastSavedSection);

            var cashbackSection = new HorizontalCollectionView();
            cashbackSection.SetBinding(HorizontalCollectionView.TitleProperty, "CashbackName");
            cashbackSection.SetBinding(VisualElement.IsVisibleProperty, "IsCashbackRetailersVisible");
            cashbackSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 252);
            cashbackSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "CashbackRetailers");
            cashbackSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            cashbackSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.Cashback);
            cashbackSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 80d));
            cashbackSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            cashbackSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadCashbackRetailerTemplate));
            MainContainer.Children.Add(cashbackSection);

            var featuredSection = new HorizontalCollectionView();
            featuredSection.SetBinding(HorizontalCollectionView.TitleProperty, "FeaturedName");
            featuredSection.SetBinding(VisualElement.IsVisibleProperty, "IsFeaturedRetailersVisible");
            featuredSection.SetValue(HorizontalCollectionView.HeaderHeightProperty, 10d);
            featuredSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 250);
            featuredSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "FeaturedRetailers");
            featuredSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            featuredSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.Featured);
            featuredSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 25d));
            featuredSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            featuredSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadFeaturedRetailerTemplate));
            MainContainer.Children.Add(featuredSection);

            var trendingSection = new HorizontalCollectionView();
            trendingSection.SetBinding(HorizontalCollectionView.TitleProperty, "TrendingName");
            trendingSection.SetBinding(VisualElement.IsVisibleProperty, "IsTrendingRetailersVisible");
            trendingSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 250);
            trendingSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "TrendingRetailers");
            trendingSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            trendingSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.Trending);
            trendingSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 80d));
            trendingSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            trendingSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadTrendingRetailerTemplate));
            MainContainer.Children.Add(trendingSection);

            var lovingSection = new HorizontalCollectionView();
            lovingSection.SetBinding(HorizontalCollectionView.TitleProperty, "WeAreLovingName");
            lovingSection.SetBinding(VisualElement.IsVisibleProperty, "IsLovingRetailersVisible");
            lovingSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 227);
            lovingSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "LovingRetailers");
            lovingSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            lovingSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.WeAreLoving);
            lovingSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 56d));
            lovingSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            lovingSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadLovingRetailerTemplate));
            MainContainer.Children.Add(lovingSection);

            var newRetailersSection = new HorizontalCollectionView();
            newRetailersSection.SetBinding(HorizontalCollectionView.TitleProperty, "NewRetailersName");
            newRetailersSection.SetBinding(VisualElement.IsVisibleProperty, "IsNewRetailersVisible");
            newRetailersSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 227);
            newRetailersSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "NewRetailers");
            newRetailersSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            newRetailersSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.NewRetailers);
            newRetailersSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 0d, 10d, 56d));
            newRetailersSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            newRetailersSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadNewRetailerTemplate));
            MainContainer.Children.Add(newRetailersSection);

            var recentlyVisitedSection = new HorizontalCollectionView();
            recentlyVisitedSection.Title = Translate("RecentlyVisited");
            recentlyVisitedSection.SetBinding(VisualElement.IsVisibleProperty, "IsLastVisitedRetailersVisible");
            recentlyVisitedSection.SetValue(HorizontalCollectionView.HeightOfContentScrollProperty, 160);
            recentlyVisitedSection.SetValue(HorizontalCollectionView.ItemsCountInLayoutProperty, 2);
            recentlyVisitedSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, "LastVisitedRetailers");
            recentlyVisitedSection.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, "SeeAllRetailersCommand");
            recentlyVisitedSection.SetValue(HorizontalCollectionView.SeeAllCommandParameterProperty, DralevikSectionType.RecentlyVisited);
            recentlyVisitedSection.SetValue(HorizontalCollectionView.SeeMorePaddingProperty, new Thickness(10d, 10d, 10d, 20d));
            recentlyVisitedSection.SetValue(HorizontalCollectionView.IsPageIndicatorVisibleProperty, false);
            recentlyVisitedSection.SetValue(HorizontalCollectionView.ItemTemplateProperty, new DataTemplate(LoadRecentlyVisitedRetailerTemplate));
            MainContainer.Children.Add(recentlyVisitedSection);

            contentGrid.Children.Add(MainContainer);

            InitializingAnimation = new AnimationView
            {
                WidthRequest = 50d,
                HeightRequest = 50d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            InitializingAnimation.SetBinding(VisualElement.IsVisibleProperty, "IsInitializing");
            InitializingAnimation.SetValue(AnimationView.AnimationProperty, AnimationSourceProvider.LoadingIndicatorAnimationSource);
            InitializingAnimation.SetBinding(AnimationView.IsAnimatingProperty, "IsInitializing");
            InitializingAnimation.SetValue(AnimationView.RepeatModeProperty, RepeatMode.Reverse);
            InitializingAnimation.SetValue(AnimationView.SpeedProperty, 1.7f);
            contentGrid.Children.Add(InitializingAnimation);

            MainScrollView.Content = contentGrid;
            refreshView.Content = MainScrollView;

            var rootGrid = new Grid();
            rootGrid.Children.Add(refreshView);

            var activityIndicator = new CustomActivityIndicator
            {
                Margin = new Thickness(0d, 15d, 0d, 0d),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsRefreshing");
            rootGrid.Children.Add(activityIndicator);

            Container = rootGrid;
        }

        private static object GetStaticResource(string key)
        {
            // The indexer throws when the key is missing.
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
