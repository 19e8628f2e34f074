/*
 * Wraps one saved item from the server as a bindable view model. The constructor copies the
 * response model and derives the price spans, label, price visibility and cashback texts, while
 * lazily built commands route taps, long presses, the menu and cashback badges to handlers. Menu
 * handlers call the tag service and then invoke TagAction so the owning screen can refresh. The
 * favourite flip is applied before its request and undone on failure, whereas the fulfilled, mute,
 * notify and list changes take effect only after the service returns. When the owner passed
 * TagMultiselectAction, a tap selects the item instead of opening the product page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;

namespace Dralevik.Mobile.ViewModels.Items
{
    /// <summary>
    /// A saved item (tag) as the item cells, the product page and the notifications show it. Menu
    /// actions go to the tag service and are then reported to the owning screen through TagAction,
    /// so that screen can update its lists and mark the tag as modified for the others.
    /// </summary>
    public class TagViewModel : ExtendedBindableObject
    {
        #region Fields

        /// <summary>
        /// Backing fields of the bindable state. The constructor seeds them directly from the
        /// model, so no change notifications fire during construction.
        /// </summary>
        private bool _isFavorite;
        private bool _isFulfilled;
        private bool _preventNotifications;
        private bool _isSelected;
        private bool _isBusy;
        private bool _isTooltipVisible;
        private string _notifyWhen;
        private Dictionary<string, string> _selectedProperties;
        private List<ListModel> _listModels;
        private TagLabelType _labelType;

        /// <summary>
        /// Each command is created on first read and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        private ICommand _itemTapCommand;
        private ICommand _multiselectActivateCommand;
        private ICommand _showMenuCommand;
        private ICommand _changeFavoriteCommand;
        private ICommand _showTooltipCommand;
        private ICommand _cashbackClickedCommand;

        #endregion

        #region Services

        /// <summary>
        /// Each service property resolves from the container on every access, and this object
        /// caches none of them.
        /// </summary>
        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();

        private ISocialSharingService SocialSharingService => DependencyService.Container.Resolve<ISocialSharingService>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        #endregion

        #region Properties

        /// <summary>
        /// This is the response the item was built from. It is kept for values that are not copied
        /// out, such as RuleName and Stake, which are used when the retailer link is opened.
        /// </summary>
        public ExtendedTagResponseModel Model { get; }

        public int Id { get; }

        public int RuleId { get; }

        public string Name { get; }

        public string Brand { get; }

        public string ImageUrl { get; }

        public List<string> ItemImages { get; }

        public PriceModel Price { get; }

        /// <summary>
        /// Holds an empty string when there is no original price, and is shown only while
        /// IsOriginalPriceAvailable is true.
        /// </summary>
        public string OriginalPrice { get; }

        /// <summary>
        /// Built by GetCurrentPriceFormattedString. It has no spans when the response has no
        /// current price.
        /// </summary>
        public FormattedString CurrentPrice { get; }

        public bool IsCurrentPriceAvailable { get; }

        public bool IsOriginalPriceAvailable { get; }

        /// <summary>
        /// Falls back to the rule name when the response has no retailer name.
        /// </summary>
        public string RetailerName { get; }

        public string RetailerLogo { get; }

        /// <summary>
        /// The retailer logo shown on the cell.
        /// </summary>
        public string LogoUrl => RetailerLogo;

        public string OriginUrl { get; }

        public string SeoLink { get; }

        public DateTime? CreatedAt { get; }

        /// <summary>
        /// CreatedAt in UTC, for comparing with DateTime.UtcNow; DateTime.MinValue when the server
        /// sent no date, so such a tag always counts as old.
        /// </summary>
        public DateTime CreatedAtUtc { get; }

        public DateTime? LastCheckedDate { get; }

        public Dictionary<string, string> AllProperties { get; }

        /// <summary>
        /// The chosen property values of the item. UpdateNotifyWhenAsync sends them with the new
        /// notify value and replaces them with the server's copy when one comes back.
        /// </summary>
        public Dictionary<string, string> SelectedProperties
        {
            get => _selectedProperties;
            set => SetField(ref _selectedProperties, value);
        }

        public string NotifyWhen
        {
            get => _notifyWhen;
            set => SetField(ref _notifyWhen, value);
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set => SetField(ref _isFavorite, value);
        }

        public bool IsFulfilled
        {
            get => _isFulfilled;
            set => SetField(ref _isFulfilled, value);
        }

        public bool PreventNotifications
        {
            get => _preventNotifications;
            set => SetField(ref _preventNotifications, value);
        }

        /// <summary>
        /// Selection state while the owning list is in multiselect mode.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetField(ref _isBusy, value);
        }

        public List<ListModel> ListModels
        {
            get => _listModels;
            set
            {
                // HasListModels and ListModelsString derive from the list, so they are raised only
                // when SetField reports a change.
                if (SetField(ref _listModels, value))
                {
                    OnPropertyChanged(nameof(HasListModels));
                    OnPropertyChanged(nameof(ListModelsString));
                }
            }
        }

        public bool HasListModels => ListModels?.Any() == true;

        /// <summary>
        /// For example, lists named "Gifts" and "Home" give "Gifts, Home", while null or no lists
        /// give an empty string.
        /// </summary>
        public string ListModelsString => HasListModels ? string.Join(", ", ListModels.Select(l => l.Name)) : string.Empty;

        public TagLabelType LabelType
        {
            get => _labelType;
            set
            {
                // TagSaleIsVisible depends on the label, so it is raised together with it.
                if (SetField(ref _labelType, value))
                {
                    OnPropertyChanged(nameof(TagSaleIsVisible));
                }
            }
        }

        public bool TagSaleIsVisible => LabelType == TagLabelType.OnSale;

        public string CouponText { get; }

        public bool IsCouponVisible => !string.IsNullOrEmpty(CouponText);

        /// <summary>
        /// A null or empty coupon text hides the coupon and yields the label None.
        /// </summary>
        public TagLabelType CouponType => IsCouponVisible ? TagLabelType.Coupon : TagLabelType.None;

        public bool IsCashbackAvailable { get; }

        /// <summary>
        /// The cashback rate as text, for example "4.5%"; empty without cashback.
        /// </summary>
        public string Stake { get; }

        /// <summary>
        /// The boosted rate, shown only while the plus pre-launch runs.
        /// </summary>
        public string StakePlus { get; }

        public CashbackRetailerCommandParameter CashbackDefaultCommandParameter { get; }

        public CashbackRetailerCommandParameter CashbackPlusCommandParameter { get; }

        public bool IsTooltipVisible
        {
            get => _isTooltipVisible;
            set => SetField(ref _isTooltipVisible, value);
        }

        /// <summary>
        /// Reports a finished menu action (tag id and action) to the owning screen.
        /// </summary>
        public Action<int, MenuItem> TagAction { get; }

        /// <summary>
        /// When this is set, a tap selects the item instead of opening it, and a long press
        /// activates multiselect. When it is null, a tap opens the product page and a long press
        /// does nothing.
        /// </summary>
        public Action<TagViewModel, MultiselectActionType> TagMultiselectAction { get; }

        /// <summary>
        /// Replaces the default click tracking of a tap on the item.
        /// </summary>
        public Action CustomTrackClick { get; set; }

        /// <summary>
        /// Opens the product page; the menu item names the section to scroll to.
        /// </summary>
        public Func<TagViewModel, MenuItem, Task> OpenProductPage { get; set; }

        #endregion

        #region Commands

        public ICommand ItemTapCommand => _itemTapCommand ??= new AsyncCommand(OnItemTapCommandAsync);

        /// <summary>
        /// The long press that starts multiselect on this item.
        /// </summary>
        public ICommand MultiselectActivateCommand => _multiselectActivateCommand ??= new Command(OnMultiselectActivateCommand);

        public ICommand ShowMenuCommand => _showMenuCommand ??= new AsyncCommand(OnShowMenuCommandAsync);

        /// <summary>
        /// Passes true, so the heart button shows a toast both on success and on failure.
        /// </summary>
        public ICommand ChangeFavoriteCommand => _changeFavoriteCommand ??= new AsyncCommand(() => OnChangeFavoriteState(true));

        /// <summary>
        /// The parameter is "True" to show the cashback tooltip and "False" to hide it.
        /// </summary>
        public ICommand ShowTooltipCommand => _showTooltipCommand ??= new Command<object>(OnShowTooltipCommand);

        public ICommand CashbackClickedCommand => _cashbackClickedCommand ??= new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommandAsync);

        #endregion

        #region Constructors

        /// <summary>
        /// The model is dereferenced at once (model.Id), so it is required. Without tagAction,
        /// results are not reported and Delete runs the service call itself. Without multiselect,
        /// taps open the product page.
        /// </summary>
        public TagViewModel(ExtendedTagResponseModel model, Action<int, MenuItem> tagAction = null, Action<TagViewModel, MultiselectActionType> multiselect = null)
        {
            Model = model;
            TagAction = tagAction;
            TagMultiselectAction = multiselect;

            Id = model.Id;
            RuleId = model.RuleId;
            Name = model.Name;
            Brand = model.Brand;
            ImageUrl = model.ImageUrl;
            ItemImages = model.ItemImages;
            Price = model.Price;
            RetailerName = model.RetailerName ?? model.RuleName;
            RetailerLogo = model.RetailerLogo;
            OriginUrl = model.OriginUrl;
            SeoLink = model.SeoLink;
            CreatedAt = model.CreatedAt;
            // ToUniversalTime treats a value of unspecified Kind as local time before converting
            // it.
            CreatedAtUtc = model.CreatedAt?.ToUniversalTime() ?? DateTime.MinValue;
            LastCheckedDate = model.LastCheckedAt;
            AllProperties = model.AllProperties;
            CouponText = model.CouponText;

            _selectedProperties = model.SelectedProperties;
            _notifyWhen = model.NotifyWhen;
            // A missing favourite flag counts as not favourite.
            _isFavorite = model.IsFavorite ?? false;
            _isFulfilled = model.IsFulfilled;
            _preventNotifications = model.ShouldPreventNotifications;
            _listModels = model.Lists;
            // Unknown markers map to None (see GetLabelType).
            _labelType = GetLabelType(model.MarkerValue);

            var currencySymbol = model.Price?.Currency?.Symbol;
            CurrentPrice = GetCurrentPriceFormattedString(model.Price?.CurrentPrice, currencySymbol);
            OriginalPrice = GetOriginalPriceString(model.Price?.OriginalPrice, currencySymbol);
            // Sold out and out of stock items show no price; the original price is shown only
            // when it is above the current one.
            IsCurrentPriceAvailable = model.Price?.CurrentPrice != null
                                      && _labelType != TagLabelType.SoldOut
                                      && _labelType != TagLabelType.OutOfStock;
            // Example: with a current price of 19.99 and an original price of 24.99, both are
            // shown. An original equal to the current price, or a sold-out label, hides the struck
            // price.
            IsOriginalPriceAvailable = IsCurrentPriceAvailable
                                       && model.Price?.OriginalPrice != null
                                       && model.Price.OriginalPrice.Full > model.Price.CurrentPrice.Full;

            IsCashbackAvailable = model.Stake.IsCashbackAvailable();
            Stake = IsCashbackAvailable ? model.Stake.Value.ToSaleString("{0}%") : string.Empty;
            // The plus rate needs both ordinary cashback and a running plus pre-launch. It prefers
            // the server's PlusStake, otherwise derives one from the stake, and stays empty if
            // neither has a value.
            if (IsCashbackAvailable && model.Stake.IsPlusPreLaunchAvailable())
            {
                var plusStake = model.PlusStake ?? model.Stake.GetCashbackPlusValue();
                StakePlus = plusStake.HasValue ? plusStake.Value.ToSaleString("{0}%") : string.Empty;
            }
            else
            {
                StakePlus = string.Empty;
            }

            // The tag carries no retailer record, so one is built from what it knows for the
            // cashback taps.
            var retailerParameter = new RetailerCommandParameter(RetailerGroup.Unknown, new RetailerResponseModel
            {
                Name = RetailerName,
                LogoImageUri = RetailerLogo,
                Stake = model.Stake,
                PlusStake = model.PlusStake
            });
            // Both parameters share one retailer record and differ only in type, which
            // OnCashbackClickedCommandAsync switches on.
            CashbackDefaultCommandParameter = new CashbackRetailerCommandParameter(retailerParameter, CashbackType.Default);
            CashbackPlusCommandParameter = new CashbackRetailerCommandParameter(retailerParameter, CashbackType.Plus);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Whole part with the currency symbol, then the cents in a smaller span: "$19" ".99".
        /// </summary>
        public static FormattedString GetCurrentPriceFormattedString(PriceInfoModel price, string currencySymbol)
        {
            // A new instance is built on each call. A null price returns it with no spans, so the
            // bound label shows nothing.
            var formattedString = new FormattedString();

            if (price == null)
            {
                return formattedString;
            }

            formattedString.Spans.Add(new Span { Text = $"{currencySymbol}{price.Integer}" });
            // Without a fraction only the whole part is shown, for example "$19" with no smaller
            // cents span.
            if (!string.IsNullOrEmpty(price.Fraction))
            {
                formattedString.Spans.Add(new Span { Text = $".{price.Fraction}", FontSize = 10 });
            }

            return formattedString;
        }

        /// <summary>
        /// Plain-text form of the same price: "$24.99", or "$24" when the fraction is empty. A null
        /// price gives an empty string.
        /// </summary>
        public static string GetOriginalPriceString(PriceInfoModel price, string currencySymbol)
        {
            if (price == null)
            {
                return string.Empty;
            }

            return string.IsNullOrEmpty(price.Fraction)
                ? $"{currencySymbol}{price.Integer}"
                : $"{currencySymbol}{price.Integer}.{price.Fraction}";
        }

        /// <summary>
        /// Flips the favourite state on the server; the state goes back if the request fails.
        /// </summary>
        public async Task OnChangeFavoriteState(bool needShowToast)
        {
            // The target state is computed once, so the tracked event, the optimistic value and
            // the request all agree.
            var isFavorite = !IsFavorite;
            TrackClickEvent(isFavorite ? "add_to_favorites" : "remove_from_favorites", new Dictionary<string, string> { { "tag_id", Id.ToString() } });

            // Set before the request so the heart flips at once, without waiting for the server.
            IsFavorite = isFavorite;
            var tag = await TagService.MarkTagAsFavoriteAsync(Id, isFavorite);
            if (tag == null)
            {
                // A null reply means the request failed, so the previous state is restored and the
                // owner is not told.
                IsFavorite = !isFavorite;
                if (needShowToast)
                {
                    await ShowErrorToastAsync();
                }
                return;
            }

            // The server's value wins; if the server omits the flag, the requested state is kept.
            // The owner is then told through AddToFavorites, for removals as well as additions.
            IsFavorite = tag.Favorites ?? isFavorite;
            TagAction?.Invoke(Id, MenuItem.AddToFavorites);

            if (needShowToast)
            {
                await ShowToastAsync(InformationToastType.Updated, AppResources.ItemUpdated);
            }
        }

        /// <summary>
        /// Requests the opposite of the current fulfilled state. On a null reply nothing changes
        /// and the owner is not told, and the menu handler detects this by comparing the flag
        /// before and after.
        /// </summary>
        public async Task HandleMarkAsFulfilledMenuItem()
        {
            var isFulfilled = !IsFulfilled;
            var tag = await TagService.MarkTagAsFulfilledAsync(Id, isFulfilled);
            if (tag != null)
            {
                IsFulfilled = tag.Fulfilled;
                TagAction?.Invoke(Id, MenuItem.MarkFulfilled);
            }
        }

        /// <summary>
        /// Follows the same pattern as HandleMarkAsFulfilledMenuItem, for the mute flag.
        /// </summary>
        public async Task HandleMuteNotificationsMenuItem()
        {
            var preventNotifications = !PreventNotifications;
            var tag = await TagService.UpdateNotificationsStateAsync(Id, preventNotifications);
            if (tag != null)
            {
                PreventNotifications = tag.PreventNotifications;
                TagAction?.Invoke(Id, MenuItem.MuteNotifications);
            }
        }

        public async Task UpdateNotifyWhenAsync(string notifyWhen)
        {
            // The current SelectedProperties are sent together with the new notify value in one
            // request.
            var tag = await TagService.UpdatePropertiesAsync(Id, new TagPropertiesRequestModel(SelectedProperties, notifyWhen));
            if (tag != null)
            {
                // The server's notify value is preferred, with the requested one kept if it
                // returns none. The properties are replaced only when the server returns them.
                NotifyWhen = tag.NotifyWhen ?? notifyWhen;
                if (tag.Properties != null)
                {
                    SelectedProperties = tag.Properties;
                }

                TagAction?.Invoke(Id, MenuItem.EditSettings);
            }
        }

        /// <summary>
        /// Puts the tag in exactly the selected lists; lists holds every list the user has, so the
        /// tag's list models can be rebuilt from it.
        /// </summary>
        public async Task UpdateTagListsAsync(List<int> selectedListIds, IEnumerable<ListModel> lists)
        {
            // Order is ignored: current lists [3, 1] and a selection of [1, 3] compare equal, so
            // no request is sent and the owner is not told.
            var currentIds = ListModels?.Select(l => l.Id).OrderBy(id => id).ToList() ?? new List<int>();
            if (currentIds.SequenceEqual(selectedListIds.OrderBy(id => id)))
            {
                return;
            }

            var error = await TagService.SetListsToTag(Id, selectedListIds);
            // A null reply, or one with no error text, counts as success.
            if (error == null || string.IsNullOrEmpty(error.Error))
            {
                // Rebuilt from the given lists in that collection's order, keeping only those
                // whose ids were selected.
                ListModels = lists?.Where(l => selectedListIds.Contains(l.Id)).ToList() ?? new List<ListModel>();
                TagAction?.Invoke(Id, MenuItem.AddToList);
            }
        }

        /// <summary>
        /// Opens the item on the retailer's site in the in-app browser, through the redirect that
        /// credits the cashback.
        /// </summary>
        public Task ShowTagInappAsync()
        {
            // Prefers the model's rule name over the retailer name for the redirect. The source
            // label depends on the platform, and the cashback flag is passed along.
            var url = RedirectHelper.GetRelativeTagUrl(SharedPreferences.UserId, Id, Model.RuleName ?? RetailerName ?? string.Empty,
                DeviceExtensions.OnPlatform("iPhoneDashboard", "AndroidDashboard"), IsCashbackAvailable);

            return WebBrowserLauncher.OpenLinkInAppAsync(url, RetailerName, Model.Stake, RuleId);
        }

        #endregion

        #region Command Handlers

        private async Task OnItemTapCommandAsync()
        {
            // In a list with multiselect the owner decides between selecting and opening.
            if (TagMultiselectAction != null)
            {
                TagMultiselectAction.Invoke(this, MultiselectActionType.Select);
                return;
            }

            await OpenProductPageAsync(MenuItem.None);
        }

        private void OnMultiselectActivateCommand()
        {
            TagMultiselectAction?.Invoke(this, MultiselectActionType.Activate);
        }

        /// <summary>
        /// Opens the product page, through the owner's delegate when it gave one.
        /// </summary>
        public async Task OpenProductPageAsync(MenuItem scrollRequestedItem)
        {
            // Tracking runs before navigation, so the click is recorded even if opening the page
            // fails.
            if (CustomTrackClick != null)
            {
                CustomTrackClick.Invoke();
            }
            else
            {
                TrackClickEvent("product", new Dictionary<string, string> { { "tag_id", Id.ToString() } });
            }

            if (OpenProductPage != null)
            {
                await OpenProductPage.Invoke(this, scrollRequestedItem);
            }
            else
            {
                // By default a new ProductViewModel receives this same instance, so the product
                // page works on this object rather than on a copy.
                await NavigationService.NavigateToAsync(new ProductViewModel(this, scrollRequestedItem)
                {
                    CanGoBack = true
                });
            }
        }

        private async Task OnShowMenuCommandAsync()
        {
            TrackClickEvent("menu", new Dictionary<string, string> { { "tag_id", Id.ToString() } });

            // The menu popup gets this item plus the display fields shown in its header.
            var menuViewModel = new TagMenuViewModel(this)
            {
                PageName = PageName,
                ImageUrl = ImageUrl,
                RetailerName = RetailerName,
                Title = Name
            };

            // The MenuItem that the popup returns goes to HandleMenuItemAsync, and values not
            // listed in its switch do nothing.
            var menuItem = await DialogService.ShowPopup<MenuItem, TagMenuViewModel>(menuViewModel);
            await HandleMenuItemAsync(menuItem, menuViewModel);
        }

        private async Task HandleMenuItemAsync(MenuItem menuItem, TagMenuViewModel menuViewModel)
        {
            switch (menuItem)
            {
                case MenuItem.AddToFavorites:
                    await OnChangeFavoriteState(true);
                    break;

                case MenuItem.AddToList:
                case MenuItem.EditSettings:
                    // The settings popup holds the lists, favourite, fulfilled, mute and notify
                    // options, and saves them through this view model.
                    await DialogService.ShowPopup<PopupResult, ProductSettingsPopupViewModel>(new ProductSettingsPopupViewModel(this));
                    break;

                case MenuItem.ShareProduct:
                    await SocialSharingService.ShareAsync(AppResources.MainMyItemsSharingMessageTitle, AppResources.MainMyItemsSharingMessageText, SeoLink);
                    TagAction?.Invoke(Id, MenuItem.ShareProduct);
                    break;

                case MenuItem.MarkFulfilled:
                    // Success is judged by whether the flag changed, because
                    // HandleMarkAsFulfilledMenuItem returns no result. An unchanged flag means the
                    // service gave no tag.
                    var wasFulfilled = IsFulfilled;
                    await HandleMarkAsFulfilledMenuItem();
                    if (IsFulfilled != wasFulfilled)
                    {
                        await ShowToastAsync(InformationToastType.Fulfilled, AppResources.ItemUpdated);
                    }
                    else
                    {
                        await ShowErrorToastAsync();
                    }
                    break;

                case MenuItem.MuteNotifications:
                    var wasMuted = PreventNotifications;
                    await HandleMuteNotificationsMenuItem();
                    if (PreventNotifications != wasMuted)
                    {
                        // The toast type and text follow the new state: "muted" after muting,
                        // "unmuted" after unmuting.
                        await ShowToastAsync(PreventNotifications ? InformationToastType.Muted : InformationToastType.Unmuted,
                            PreventNotifications ? AppResources.ItemMuted : AppResources.ItemUnMuted);
                    }
                    else
                    {
                        await ShowErrorToastAsync();
                    }
                    break;

                case MenuItem.PriceEvolution:
                    // The sheets and the reviews page get loader delegates from the menu view
                    // model, so their data is fetched through the menu that was just shown.
                    await DialogService.ShowPopup<PopupResult, PriceEvolutionSheetViewModel>(
                        new PriceEvolutionSheetViewModel(menuViewModel.GetPriceEvolutionResponseAsync, ImageUrl));
                    break;

                case MenuItem.SimilarItems:
                    await DialogService.ShowPopup<PopupResult, SimilarItemsSheetViewModel>(
                        new SimilarItemsSheetViewModel(menuViewModel.GetSimilarItemsResponseAsync));
                    break;

                case MenuItem.Reviews:
                    await NavigationService.NavigateToAsync(new ReviewsViewModel(menuViewModel.GetReviewsResponseAsync)
                    {
                        CanGoBack = true
                    });
                    break;

                case MenuItem.Delete:
                    await DeleteAsync();
                    break;
            }
        }

        /// <summary>
        /// The owner removes the item and runs the delete with its undo toast; without an owner the
        /// tag is deleted here.
        /// </summary>
        private async Task DeleteAsync()
        {
            if (TagAction != null)
            {
                TagAction.Invoke(Id, MenuItem.Delete);
                return;
            }

            // DeleteTagAsync reports success as a bool. On failure the generic error toast is
            // shown and the item stays.
            if (await TagService.DeleteTagAsync(Id))
            {
                await ShowToastAsync(InformationToastType.Deleted, AppResources.ItemDeleted);
            }
            else
            {
                await ShowErrorToastAsync();
            }
        }

        private void OnShowTooltipCommand(object parameter)
        {
            // A bool true, or a string that parses as true in any case such as "true" or "True",
            // shows the tooltip. Null, "yes" or any other value hides it.
            IsTooltipVisible = bool.TryParse(parameter?.ToString(), out var isVisible) && isVisible;
        }

        private async Task OnCashbackClickedCommandAsync(CashbackRetailerCommandParameter commandParameter)
        {
            var args = new Dictionary<string, string> { { "tag_id", Id.ToString() } };
            // The event is tracked from the cashback type before branching, so every type is
            // tracked even if no case matches.
            TrackClickEvent(commandParameter.CashbackType.ToEventName(), args);

            // Default opens the how-it-works page and Plus shows the pre-launch popup; any other
            // type is only tracked.
            switch (commandParameter.CashbackType)
            {
                case CashbackType.Default:
                    await NavigationService.NavigateToAsync<HowItWorksViewModel>(new HowItWorksViewModel(), true);
                    break;
                case CashbackType.Plus:
                    await DralevikPreLaunchService.ShowPopup();
                    break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each server marker maps to the label of the same name, and any other marker gives None.
        /// None hides the sale label and leaves the prices visible.
        /// </summary>
        private static TagLabelType GetLabelType(TagMarker marker)
        {
            switch (marker)
            {
                case TagMarker.OnSale:
                    return TagLabelType.OnSale;
                case TagMarker.LowInStock:
                    return TagLabelType.LowInStock;
                case TagMarker.SoldOut:
                    return TagLabelType.SoldOut;
                case TagMarker.OutOfStock:
                    return TagLabelType.OutOfStock;
                case TagMarker.BackInStock:
                    return TagLabelType.BackInStock;
                default:
                    return TagLabelType.None;
            }
        }

        /// <summary>
        /// Every toast in this class goes through here, so all of them get the same close button
        /// text and the same ShowPopup flags.
        /// </summary>
        private Task ShowToastAsync(InformationToastType toastType, string title)
        {
            return DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(toastType)
            {
                Title = title,
                ButtonText = AppResources.Close
            }, true, true);
        }

        private Task ShowErrorToastAsync()
        {
            return ShowToastAsync(InformationToastType.Error, AppResources.GeneralErrorOccurredTitle);
        }

        #endregion
    }
}
