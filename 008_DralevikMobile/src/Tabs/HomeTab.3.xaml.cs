/*
 * Builds part of the home tab's layout in code. It binds the refresh state and loading animation,
 * creates horizontal collection sections bound by view-model property name, and places them in
 * MainContainer around the existing FavoriteTagsSection and LastSavedSection. None of the bindings
 * name a source, so each resolves against whatever BindingContext the view inherits.
 * ApplyLayoutBindings drives the work, using CreateSection for the uniform sections and
 * InsertBefore/InsertAfter to position views relative to an anchor.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    public partial class HomeTab : BaseHeaderedTab
    {
        private void ApplyLayoutBindings()
        {
            RootTab.SetBinding(RefreshCommandProperty, nameof(HomeTabViewModel.RefreshItemsCommand));
            // TwoWay lets the control write its refreshing state back to the view model, not only
            // read it.
            RootTab.SetBinding(IsRefreshingProperty, nameof(HomeTabViewModel.IsRefreshing), BindingMode.TwoWay);
            InitializingAnimation.SetBinding(IsVisibleProperty, nameof(HomeTabViewModel.IsInitializing));

            var welcomeLabel = new Label();
            welcomeLabel.SetBinding(Label.TextProperty, nameof(HomeTabViewModel.WelcomeTitle));

            // Built by hand because it needs coupon, state, add-item and tap bindings that
            // CreateSection does not offer.
            var favouriteRetailersSection = new HorizontalCollectionView();
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.AddItemCommandProperty, nameof(HomeTabViewModel.AddRetailerToFavouritesCommand));
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.CouponsProperty, nameof(HomeTabViewModel.FavouriteCouponsList));
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.ActionCommandProperty, nameof(HomeTabViewModel.GotItCommand));
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, nameof(HomeTabViewModel.FavouriteRetailers));
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.ItemTappedCommandProperty, nameof(HomeTabViewModel.SelectFavouriteRetailerCommand));
            favouriteRetailersSection.SetBinding(HorizontalCollectionView.StateProperty, nameof(HomeTabViewModel.FavouriteRetailersState));

            var getStartedVideosSection = CreateSection(nameof(HomeTabViewModel.IsGetStartedVideosVisible), nameof(HomeTabViewModel.GetStartedVideos));
            var newSalesSection = CreateSection(nameof(HomeTabViewModel.IsNewSalesVisible), nameof(HomeTabViewModel.NewSales), nameof(HomeTabViewModel.SeeAllRetailersCommand));

            FavoriteTagsSection.SetBinding(IsVisibleProperty, nameof(HomeTabViewModel.IsFavoriteTagsVisible));
            FavoriteTagsSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, nameof(HomeTabViewModel.FavoriteTags));

            var popularCouponsSection = CreateSection(nameof(HomeTabViewModel.IsPopularCouponsVisible), nameof(HomeTabViewModel.PopularCoupons), nameof(HomeTabViewModel.SeeAllCouponsCommand));

            LastSavedSection.SetBinding(IsVisibleProperty, nameof(HomeTabViewModel.IsLastSavedTagsVisible));
            LastSavedSection.SetBinding(HorizontalCollectionView.ItemsSourceProperty, nameof(HomeTabViewModel.LastSavedTags));

            var cashbackRetailersSection = CreateSection(nameof(HomeTabViewModel.IsCashbackRetailersVisible), nameof(HomeTabViewModel.CashbackRetailers), nameof(HomeTabViewModel.SeeAllRetailersCommand), nameof(HomeTabViewModel.CashbackName));
            var featuredRetailersSection = CreateSection(nameof(HomeTabViewModel.IsFeaturedRetailersVisible), nameof(HomeTabViewModel.FeaturedRetailers), nameof(HomeTabViewModel.SeeAllRetailersCommand), nameof(HomeTabViewModel.FeaturedName));

            // Each call looks up its anchor's current index, so the earlier inserts are accounted
            // for. The final order is: welcome, favourites, videos, new sales, FavoriteTags,
            // popular coupons, LastSaved, cashback, featured.
            InsertBefore(FavoriteTagsSection, welcomeLabel, favouriteRetailersSection, getStartedVideosSection, newSalesSection);
            InsertBefore(LastSavedSection, popularCouponsSection);
            InsertAfter(LastSavedSection, cashbackRetailersSection, featuredRetailersSection);
        }

        /// <summary>
        /// A null title or see-all path skips that binding and leaves the control's default value
        /// in place. The new-sales and popular-coupons sections are built this way without a title.
        /// </summary>
        private static HorizontalCollectionView CreateSection(string isVisiblePath, string itemsSourcePath, string seeAllCommandPath = null, string titlePath = null)
        {
            var section = new HorizontalCollectionView();

            if (titlePath != null)
                section.SetBinding(HorizontalCollectionView.TitleProperty, titlePath);

            section.SetBinding(IsVisibleProperty, isVisiblePath);
            section.SetBinding(HorizontalCollectionView.ItemsSourceProperty, itemsSourcePath);

            if (seeAllCommandPath != null)
                section.SetBinding(HorizontalCollectionView.SeeAllCommandProperty, seeAllCommandPath);

            return section;
        }

        /// <summary>
        /// Incrementing the index keeps the views in argument order. For example, with the anchor
        /// at 2 and views A and B, A goes to 2 and B to 3, and the anchor moves to 4. If the anchor
        /// is not found, the views are appended at the end.
        /// </summary>
        private void InsertBefore(View anchor, params View[] views)
        {
            var index = MainContainer.Children.IndexOf(anchor);
            if (index < 0)
                index = MainContainer.Children.Count;

            foreach (var view in views)
                MainContainer.Children.Insert(index++, view);
        }

        private void InsertAfter(View anchor, params View[] views)
        {
            var index = MainContainer.Children.IndexOf(anchor);
            // Inserting starts just past the anchor. A missing anchor (index -1) appends the views
            // at the end instead of inserting them at position 0.
            index = index < 0 ? MainContainer.Children.Count : index + 1;

            foreach (var view in views)
                MainContainer.Children.Insert(index++, view);
        }
    }
}
