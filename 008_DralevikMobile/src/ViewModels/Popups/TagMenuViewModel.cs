/*
 * Builds the option menu for one tag and reports the chosen entry to the caller through
 * CloseAction as a MenuItem value. The constructor fixes the entry list and picks the icons and
 * labels of the favorite, fulfilled and mute entries from the tag's current state. The
 * price-evolution, similar-items and reviews entries start switched off. OnAppearing fetches their
 * data in parallel and switches each one on only when its data is non-empty. The fetch tasks stay
 * readable afterwards, and OnDisappearing drops CloseAction so later taps report nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Reviews;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Menu;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class TagMenuViewModel : BasePopupViewModel<MenuItem>
    {
        private List<MenuItemModel> _menuItems;
        /// <summary>
        /// These entries are kept as fields, unlike the others, so that OnAppearing can change
        /// their IsEnabled after the fetches finish.
        /// </summary>
        private readonly MenuItemModel _similarItem;
        private readonly MenuItemModel _reviewsItem;
        private readonly MenuItemModel _priceEvolutionItem;
        private readonly TagViewModel _tagViewModel;
        private ICommand _menuItemSelectedСommand;

        /// <summary>
        /// These are assigned in OnAppearing, so they are null until then, and each appearance
        /// replaces them with a new fetch.
        /// </summary>
        private Task<PriceEvolutionModel> _priceEvolutionResponseTask;
        private Task<List<SimilarTag>> _similarItemsResponseTask;
        private Task<ReviewsResponseModel> _reviewsResponseTask;
        
        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();
        private IReviewsService ReviewsService => DependencyService.Container.Resolve<IReviewsService>();
        
        /// <summary>
        /// The command is created on first read and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        public ICommand MenuItemSelectedСommand => _menuItemSelectedСommand ??
                                               (_menuItemSelectedСommand = new Command<MenuItemModel>(OnMenuItemSelected));

        public List<MenuItemModel> MenuItems
        {
            get => _menuItems;
            set => SetField(ref _menuItems, value);
        }

        public string ImageUrl { get; set; }
        
        public string RetailerName { get; set; }

        public string Title {
            get;
            set;
        }

        /// <summary>
        /// These properties expose the fetch tasks so a caller handling the selected entry can
        /// await data that was already requested. They are null before OnAppearing runs.
        /// </summary>
        public Task<PriceEvolutionModel> GetPriceEvolutionResponseAsync => _priceEvolutionResponseTask;
        public Task<List<SimilarTag>> GetSimilarItemsResponseAsync => _similarItemsResponseTask;
        public Task<ReviewsResponseModel> GetReviewsResponseAsync => _reviewsResponseTask;

        public TagMenuViewModel(TagViewModel tagViewModel)
        {
            _tagViewModel = tagViewModel;
            _similarItem = new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicSimilarTagImageName"),
                AppResources.MainMyItemsSimilarText.FirstCharToUpper(), MenuItem.SimilarItems, false);
            _reviewsItem = new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicReviewsTagImageName"),
                AppResources.MainReviewsTitle, MenuItem.Reviews, false);
            _priceEvolutionItem = new MenuItemModel(ResourcesHelper.GetResource<string>("DynamicPriceEvolutionImageName"),
                AppResources.PriceEvolution, MenuItem.PriceEvolution, false);
            // List order is display order. The three data-dependent entries sit between mute and
            // delete and pass false as the last argument, while every other entry passes true. The
            // favorite, fulfilled and mute entries have two states: with IsFavorite true, for
            // example, the entry shows the selected heart and the remove text. The mute entry
            // tests PreventNotifications negated, so it offers mute while notifications are
            // allowed.
            MenuItems = new List<MenuItemModel>
            {
                new MenuItemModel(
                    _tagViewModel.IsFavorite
                        ? ResourcesHelper.GetResource<string>("DynamicHeartSelectedImageName")
                        : ResourcesHelper.GetResource<string>("DynamicHeartImageName"),
                    _tagViewModel.IsFavorite
                        ? AppResources.RemoveFromFavorites
                        : AppResources.AddToFavorites,
                    MenuItem.AddToFavorites, true),
                new MenuItemModel(
                    ResourcesHelper.GetResource<string>("DynamicAddToListImageName"),
                    AppResources.ProductOptionsAddToListTitle.ToLower().FirstCharToUpper(),
                    MenuItem.AddToList, true),
                new MenuItemModel(
                    ResourcesHelper.GetResource<string>("DynamicShareTagImageName"),
                    AppResources.ProductOptionsShareProductTitle.ToLower().FirstCharToUpper(),
                    MenuItem.ShareProduct, true),
                new MenuItemModel(
                    _tagViewModel.IsFulfilled
                        ? ResourcesHelper.GetResource<string>("DynamicFulfilledTagSelectedImageName")
                        : ResourcesHelper.GetResource<string>("DynamicFulfilledTagImageName"),
                    _tagViewModel.IsFulfilled
                        ? AppResources.ProductOptionsMarkUnFulfilledTitle.ToLower().FirstCharToUpper()
                        : AppResources.ProductOptionsMarkFulfilledTitle.ToLower().FirstCharToUpper(),
                    MenuItem.MarkFulfilled, true),
                new MenuItemModel(
                    "ic_edit",
                    AppResources.ProductOptionsEditSettingsTitle.ToLower().FirstCharToUpper(),
                    MenuItem.EditSettings, true),
                new MenuItemModel(
                    !_tagViewModel.PreventNotifications
                        ? ResourcesHelper.GetResource<string>("DynamicMuteTagImageName")
                        : ResourcesHelper.GetResource<string>("DynamicUnmuteTagImageName"),
                    !_tagViewModel.PreventNotifications
                        ? AppResources.ProductOptionsMuteNotificationsTitle.ToLower().FirstCharToUpper()
                        : AppResources.ProductOptionsUnMuteNotificationsTitle.ToLower().FirstCharToUpper(),
                    MenuItem.MuteNotifications, true),
                _priceEvolutionItem,
                _similarItem,
                _reviewsItem,
                new MenuItemModel(
                    ResourcesHelper.GetResource<string>("DynamicRemoveTagImageName"),
                    AppResources.ProductOptionsDeleteProductTitle.ToLower().FirstCharToUpper(),
                    MenuItem.Delete, true)
            };
        }

        /// <summary>
        /// Because this method is async void, the popup is already shown while the fetches run, and
        /// the three gated entries stay off until all three finish.
        /// </summary>
        public override async void OnAppearing()
        {
            // The three requests for this tag's Id start together on the thread pool and run
            // concurrently.
            _similarItemsResponseTask = Task.Run(async () => await TagService.GetSimilarTagsAsync(_tagViewModel.Id));
            _reviewsResponseTask = Task.Run(async ()=> await ReviewsService.GetTagReviewsAsync(_tagViewModel.Id));
            _priceEvolutionResponseTask = Task.Run(async()=> await TagService.GetPriceEvolutionModelAsync(_tagViewModel.Id));

            // If any request throws, the exception surfaces here and none of the three entries is
            // switched on.
            await Task.WhenAll(_similarItemsResponseTask, _reviewsResponseTask, _priceEvolutionResponseTask);
            // An entry is enabled only for a non-null, non-empty result. For example, a reviews
            // response whose Reviews list is null or empty leaves the reviews entry off.
            _similarItem.IsEnabled = _similarItemsResponseTask.Result?.Any() ?? false;
            _reviewsItem.IsEnabled = _reviewsResponseTask.Result?.Reviews?.Any() ?? false;
            _priceEvolutionItem.IsEnabled = _priceEvolutionResponseTask.Result?.RealPricesIndexes?.Any() ?? false;
        }

        public override void OnDisappearing()
        {
            // Once the popup is gone, a selection no longer reaches the caller, because the invoke
            // in OnMenuItemSelected is null-conditional.
            CloseAction = null;
        }

        private void OnMenuItemSelected(MenuItemModel menuItem)
        {
            // The click is tracked for every tap, disabled entries included, under the entry name
            // converted by ToLowerUnderscoreCase.
            TrackClickEvent(menuItem.Name.ToLowerUnderscoreCase());
            // Only enabled entries close the popup and pass their MenuItem value as the result. A
            // tap on a disabled entry does nothing more.
            if (menuItem.IsEnabled)
                CloseAction?.Invoke(menuItem.MenuItem);
        }
    }
}
