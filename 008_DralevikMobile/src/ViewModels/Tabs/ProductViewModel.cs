/*
 * Drives a product detail page for one tag: it shows prices, images, chosen properties, a price
 * chart, similar items and reviews, and runs a buy flow that checks availability before opening an
 * order review page. A tag created less than 30 minutes ago is shown straight from the
 * constructor. Otherwise InitializeAsync reloads it by id, then fills the chart, similar items and
 * reviews, and raises change notifications for the plain auto-properties. The property selection
 * lives in Tag.SelectedProperties, which the properties popups edit and which the validation,
 * summary and all-selected checks read. StartSntr looks the selection up in a page-level memory
 * cache and asks TormeTorAPIService for product details on a miss. It caches the outcome and lets
 * ProceedSnrt choose between the order page and a warning toast, while a cancellation source
 * shared with OnDisappearing stops pending checks when the page goes away.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Dralevik.Mobile.Controls.Chart;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Reviews;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Xamarin.Forms;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class ProductViewModel : BasePageViewModel
    {
        /// <summary>
        /// Section the view is asked to scroll to once InitializeAsync finishes; MenuItem.None by
        /// default.
        /// </summary>
        private MenuItem _scrollRequestedItem;
        /// <summary>
        /// Starts true so the page shows as loading. It is cleared in the constructor for a fresh
        /// tag or at the end of InitializeAsync, and stays true when reloading the tag fails.
        /// </summary>
        private bool _isBusy = true;
        /// <summary>
        /// Availability results per property selection, keyed by TagHelper.CreateCashKey of the
        /// selected values. It is replaced with an empty cache each time SetUpInitialData runs, and
        /// is handed to the properties popups.
        /// </summary>
        private MemoryCache<CachedTagModel> _cachedData;
        private bool _hasDiscount;
        private bool _isPriceEvolutionEnabled;
        private bool _hasReview;
        private bool _hasSimilarItems;
        private bool _isCheckingAvailability;
        /// <summary>
        /// Whether every property of the tag has a non-empty selected value. It is recomputed after
        /// each properties popup and read by InitializeDiscount and OnBuyCommandAsync.
        /// </summary>
        private bool _isAllPropertiesSelected;
        private double _discount;
        /// <summary>
        /// Full current price that InitializeDiscount applies the store discount to.
        /// </summary>
        private double _price;
        private double _reviewRating;
        private string _buyButtonText;
        private string _currentPrice;
        private string _originalPrice;
        private string _priceWithDiscount;
        private string _selectedPropertiesString;
        private string _reviewsCountText;
        /// <summary>
        /// Tag.PageName as it was before SetUpInitialData replaced it with "product_page"; OnPopped
        /// writes it back.
        /// </summary>
        private string _previousPageName;
        private List<ChartEntry> _priceEvolutionEntries;
        private List<SimilarTag> _similarTags;
        private ReviewsResponseModel _reviewModel;

        private List<string> _itemImages;
        /// <summary>
        /// Shared by StartSntr and OnDisappearing: each new availability check cancels the previous
        /// source, and leaving the page cancels the current one.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ICommand _openPropertiesPopupCommand;
        private ICommand _editCommand;
        private ICommand _shareCommand;
        private ICommand _removeCommand;
        /// <summary>
        /// Tag passed in by the caller. Its Id is used to reload the tag, and its actions and page
        /// settings are copied onto the reloaded one.
        /// </summary>
        private TagViewModel _initialTag;

        /// <summary>
        /// Each of these service properties resolves from the container on every access rather than
        /// holding the instance.
        /// </summary>
        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();
        private IReviewsService ReviewsService => DependencyService.Container.Resolve<IReviewsService>();
        private ISocialSharingService SocialSharingService => DependencyService.Container.Resolve<ISocialSharingService>();
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        protected IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();
        
        /// <summary>
        /// Null until the constructor accepts the passed tag or InitializeAsync loads it; most
        /// methods below assume it is set.
        /// </summary>
        public TagViewModel Tag { get; set; }
        /// <summary>
        /// These auto-properties raise no change notification themselves, so InitializeAsync raises
        /// it for them after SetUpInitialData has set them.
        /// </summary>
        public bool IsBuyNowAvailable { get; set; }
        public bool IsTormeTorAvailable { get; set; }
        public bool IsPropertiesVisible { get; set; }
        public string LastUpdatedDate { get; set; }

        /// <summary>
        /// Set by the view; called with the requested MenuItem as the last step of InitializeAsync.
        /// </summary>
        public Action<MenuItem> ScrollToAction { get; set; }
        /// <summary>
        /// Receives the tag after OnRemoveCommand has popped this page.
        /// </summary>
        public Action<TagViewModel> RemoveTagAction { get; set; }
        
        public List<string> ItemImages
        {
            get => _itemImages;
            set => SetField(ref _itemImages, value);
        }

        public bool HasDiscount
        {
            get => _hasDiscount;
            set => SetField(ref _hasDiscount, value);
        }

        public string PriceWithDiscount
        {
            get => _priceWithDiscount;
            set => SetField(ref _priceWithDiscount, value);
        }

        public string SelectedPropertiesString
        {
            get => _selectedPropertiesString;
            set => SetField(ref _selectedPropertiesString, value);
        }

        public string BuyButtonText
        {
            get => _buyButtonText;
            set => SetField(ref _buyButtonText, value);
        }

        public List<SimilarTag> SimilarTags
        {
            get => _similarTags;
            set => SetField(ref _similarTags, value);
        }

        public bool HasSimilarItems
        {
            get => _hasSimilarItems;
            set => SetField(ref _hasSimilarItems, value);
        }
        
        public bool IsPriceEvolutionEnabled
        {
            get => _isPriceEvolutionEnabled;
            set => SetField(ref _isPriceEvolutionEnabled, value);
        }

        public List<ChartEntry> PriceEvolutionEntries
        {
            get => _priceEvolutionEntries;
            set => SetField(ref _priceEvolutionEntries, value);
        }

        public double ReviewRating
        {
            get => _reviewRating;
            set => SetField(ref _reviewRating, value);
        }

        public bool HasReview
        {
            get => _hasReview;
            set => SetField(ref _hasReview, value);
        }

        public string ReviewsCountText
        {
            get => _reviewsCountText;
            set => SetField(ref _reviewsCountText, value);
        }

        public bool IsCheckingAvailability
        {
            get => _isCheckingAvailability;
            set => SetField(ref _isCheckingAvailability, value);
        }

        /// <summary>
        /// Hides the base IsBusy with a notifying property backed by a field that starts true.
        /// </summary>
        public new bool IsBusy
        {
            get => _isBusy;
            set => SetField(ref _isBusy, value);
        }

        public string CurrentPrice
        {
            get => _currentPrice;
            set => SetField(ref _currentPrice, value);
        }

        public string OriginalPrice
        {
            get => _originalPrice;
            set => SetField(ref _originalPrice, value);
        }

        /// <summary>
        /// These four commands are created on first access and reused afterwards.
        /// </summary>
        public ICommand OpenPropertiesPopupCommand =>
            _openPropertiesPopupCommand ?? (_openPropertiesPopupCommand = new AsyncCommand(OnOpenPropertiesPopupCommand));

        public ICommand EditCommand =>
            _editCommand ?? (_editCommand = new AsyncCommand(OnEditCommand));

        public ICommand ShareCommand =>
            _shareCommand ?? (_shareCommand = new AsyncCommand(OnShareCommand));

        public ICommand RemoveCommand =>
            _removeCommand ?? (_removeCommand = new AsyncCommand(OnRemoveCommand));

        /// <summary>
        /// The next three commands are built anew on every get, so each read of the binding yields
        /// a new AsyncCommand.
        /// </summary>
        public ICommand OpenReviewPageCommand => new AsyncCommand(OnOpenReviewPageCommand);

        public ICommand BuyCommand => new AsyncCommand(OnBuyCommandAsync);

        public ICommand ShowSimilarItemCommand => new AsyncCommand<SimilarTag>(OnShowSimilarItemCommand);

        public ProductViewModel(TagViewModel tag, MenuItem scrollRequestedItem = MenuItem.None)
        {
            _initialTag = tag;
            _scrollRequestedItem = scrollRequestedItem;

            // A tag whose CreatedAtUtc is under 30 minutes old is used as is, and the page is
            // ready at once. For example, a tag created 10 minutes ago skips the reload. One
            // created 45 minutes ago leaves Tag null, so InitializeAsync fetches it by id.
            if ((DateTime.UtcNow - _initialTag.CreatedAtUtc).TotalMinutes < 30)
            {
                Tag = tag;
                SetUpInitialData();
                IsBusy = false;
            }
        }

        public override void OnDisappearing()
        {
            // Cancels any availability check StartSntr still has running; that task checks the
            // source before the cache lookup and after the API call.
            _cancellationTokenSource?.Cancel();
            base.OnDisappearing();
        }

        /// <summary>
        /// Builds the gallery list. From ItemImages only absolute, well-formed URIs are kept, and
        /// ImageUrl is inserted first when it is not already among them. For example, two items,
        /// one relative and one absolute, with an ImageUrl equal to neither, give ImageUrl followed
        /// by the absolute one. Without ItemImages the list holds ImageUrl alone, unchecked.
        /// </summary>
        private List<string> GetTagImages()
        {
            var imageUrls = new List<string>();

            if (Tag.ItemImages != null)
            {
                imageUrls.AddRange(Tag.ItemImages.Where(imageUrl => Uri.IsWellFormedUriString(imageUrl, UriKind.Absolute)));

                if (!imageUrls.Contains(Tag.ImageUrl))
                {
                    imageUrls.Insert(0, Tag.ImageUrl);
                }
            }
            else
            {
                imageUrls.Add(Tag.ImageUrl);
            }

            return imageUrls;
        }

        public override void OnPopped()
        {
            base.OnPopped();
            if (Tag != null)
            {
                // Restores the page name saved in SetUpInitialData, so the tag carries the name it
                // had before this page opened.
                Tag.PageName = _previousPageName;
            }
        }

        protected override async Task InitializeAsync()
        {
            // Tag is null here only when the constructor judged the passed tag too old. The
            // reloaded tag keeps the caller's actions and page settings.
            if (Tag == null)
            {
                var model = await TagService.GetTagByIdAsync(_initialTag.Id);
                // If the call fails or returns no data, Tag stays null and the main-thread block
                // below returns early with IsBusy still true.
                if (model != null && model.IsSuccess && model.Data != null)
                {
                    Tag = new TagViewModel(model.Data, _initialTag.TagAction, _initialTag.TagMultiselectAction)
                    {
                        LabelType = _initialTag.LabelType,
                        PageName = _initialTag.PageName,
                        PageNameAttribute = _initialTag.PageNameAttribute,
                        OpenProductPage = _initialTag.OpenProductPage,
                        CustomTrackClick = _initialTag.CustomTrackClick
                    };
                }
            }

            // The rest runs on the main thread because it sets bound properties. The service calls
            // are awaited one after another: chart, then similar items, then reviews.
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                if (Tag == null)
                {
                    return;
                }

                // SetUpInitialData runs here even when the constructor already ran it, so prices,
                // properties and a new empty cache are set up again from the current Tag.
                SetUpInitialData();
                await SetUpPriceEvolutionAsync();

                var similarTagsTask = TagService.GetSimilarTagsAsync(Tag.Id);

                var similarTags = await similarTagsTask;
                // Null entries are dropped and a null result becomes an empty list, so SimilarTags
                // is never null after this line.
                SimilarTags = similarTags != null ? new List<SimilarTag>(similarTags.Where(x => x != null)) : new List<SimilarTag>();
                HasSimilarItems = SimilarTags.Any();

                _reviewModel = await ReviewsService.GetTagReviewsAsync(Tag.Id);
                HasReview = _reviewModel?.Reviews?.Any() ?? false;
                if (HasReview)
                {
                    // Mean of all review ratings; for example, ratings 5, 4 and 3 give 4. The
                    // count text is the number of reviews followed by the lower-cased reviews
                    // title.
                    ReviewRating = _reviewModel?.Reviews?.Average(x => x.Rating) ?? 0;
                    ReviewsCountText = $"{_reviewModel?.Reviews?.Count} {AppResources.MainReviewsTitle.ToLower()}";
                }

                // The properties notified here have no notification of their own, so the view
                // learns their values only at this point.
                OnPropertyChanged(nameof(Tag));
                OnPropertyChanged(nameof(IsBuyNowAvailable));
                OnPropertyChanged(nameof(IsTormeTorAvailable));
                OnPropertyChanged(nameof(IsPropertiesVisible));
                OnPropertyChanged(nameof(LastUpdatedDate));

                IsBusy = false;

                // The scroll request is made last, after every content property and IsBusy have
                // been set.
                ScrollToAction?.Invoke(_scrollRequestedItem);
            });
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            DeviceInfoService.SetStatusBarColor(Color.White, true);
        }

        /// <summary>
        /// Remove selected properties that would not be compatible with new updated properties
        /// </summary>
        private void ValidateSelectedProperties()
        {
            if (Tag.SelectedProperties == null || Tag.AllProperties == null)
            {
                return;
            }

            // Walks the selected properties by index rather than with foreach, because the loop
            // replaces entries as it goes; the count stays the same.
            var lastIndex = Tag.SelectedProperties.Count - 1;

            for (int i = 0; i <= lastIndex; i++)
            {
                var selectedProperty = Tag.SelectedProperties.ElementAt(i);
                var propertyKey = selectedProperty.Key;
                // Each value is trimmed and stripped of trailing commas, then compared in lower
                // case with the comma-split options of the AllProperties entry whose key matches
                // ignoring case. The options themselves are not trimmed after splitting.
                var propertyValue = selectedProperty.Value?.Trim().TrimEnd(',') ?? "";

                var allProperty = Tag.AllProperties.FirstOrDefault(x => string.Equals(x.Key, selectedProperty.Key, StringComparison.CurrentCultureIgnoreCase));

                // Entries with an empty selected value are left untouched.
                if (allProperty.Key == string.Empty || propertyValue == string.Empty)
                {
                    continue;
                }

                var propertyItems = allProperty.Value?.ToLower().Split(',');

                if (propertyItems != null && !propertyItems.Contains(propertyValue.ToLower()))
                {
                    // Removing and re-adding with null keeps the key but clears its choice. For
                    // example, Size="M," against options "S,L" gives "m", which is not in
                    // ["s","l"], so Size becomes null and counts as unselected later.
                    Tag.SelectedProperties.Remove(selectedProperty.Key);
                    Tag.SelectedProperties.Add(propertyKey, null);
                }
            }
        }

        /// <summary>
        /// Sets "LastUpdatedDate" text based on time that has passed since LastCheckedDate/CreatedAt
        /// </summary>
        private void SetLastUpdatedText()
        {
            // Uses LastCheckedDate when present, otherwise CreatedAt, measured against
            // DateTime.UtcNow.
            var lastUpdateDate = Tag.LastCheckedDate ?? Tag.CreatedAt;
            var timePassed = DateTime.UtcNow - lastUpdateDate;

            if (lastUpdateDate != null)
            {
                // Hours are truncated to whole numbers. Twenty-five hours or more show the date as
                // "MMM dd" in the invariant culture. Two to 24 hours show the count plus HoursAgo,
                // exactly 1 shows "1" plus HourAgo, and anything under an hour falls to minutes.
                // For example, 90 minutes truncates to 1 hour, and 24.9 hours truncates to 24 and
                // shows "24" plus HoursAgo.
                if ((int)timePassed.Value.TotalHours > 24)
                {
                    LastUpdatedDate = Tag.LastCheckedDate?.ToString("MMM dd", CultureInfo.InvariantCulture) ??
                                      Tag.CreatedAt?.ToString("MMM dd", CultureInfo.InvariantCulture);
                }
                else if ((int)timePassed.Value.TotalHours > 1)
                {
                    LastUpdatedDate = $"{(int)timePassed.Value.TotalHours} {AppResources.HoursAgo}";
                }
                else if ((int)timePassed.Value.TotalHours == 1)
                {
                    LastUpdatedDate = $"1 {AppResources.HourAgo}";
                }
                else
                {
                    // Zero or one whole minute both show "1" plus MinAgo.
                    LastUpdatedDate = (int)timePassed.Value.TotalMinutes > 1
                        ? $"{(int)timePassed.Value.TotalMinutes} {AppResources.MinsAgo}"
                        : $"1 {AppResources.MinAgo}";
                }
            }
        }

        private void InitializeDiscount()
        {
            // Finds the supported store whose RuleId equals the tag's; its Discount is read as a
            // percentage of the full price.
            var store = SharedPreferences.TormeTorSupportedStores?.Stores?.FirstOrDefault(x => x.RuleId == Tag.RuleId);

            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                HasDiscount = store != null && store.Discount > 0.0;

                if (HasDiscount)
                {
                    _price = Tag.Price.CurrentPrice.Full;

                    if (_price != 0.0)
                    {
                        // For example, a price of 50 with a discount of 10 gives 5 off and
                        // "$45.00". When the price is 0, HasDiscount is still set but the price
                        // and button texts stay as they were.
                        var discount = _price * (store.Discount / 100);
                        var totalPrice = _price - discount;

                        PriceWithDiscount = $"${totalPrice:0.00}";

                        // With all properties chosen the button keeps the check-availability text;
                        // otherwise it shows BuyFor followed by the discounted price.
                        BuyButtonText = _isAllPropertiesSelected ? AppResources.CheckAvailability : AppResources.BuyFor + " " + PriceWithDiscount;
                    }
                }
            });
        }

        private void SetUpInitialData()
        {
            var walletService = DependencyService.Container.Resolve<WalletService>();

            // Saves the incoming page name for OnPopped before marking the tag as being on the
            // product page.
            _previousPageName = Tag.PageName;
            Tag.PageName = "product_page";

            // Validate rule id
            var ruleIdsWhereTormeTorIsAvailable = walletService.RuleIdsWhereTormeTorIsAvailable;
            // Comparing with true turns a null list of rule ids into false.
            var isRuleIdCompatibleWithTormeTor = ruleIdsWhereTormeTorIsAvailable?.Contains(Tag.RuleId) == true;

            // Selected values that no longer match the options are cleared first, so the summary
            // and the all-selected check below see only valid choices.
            ValidateSelectedProperties();
            var properties = Tag.AllProperties != null
                ? TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties)
                : new List<TagPropertyModel>();
            IsPropertiesVisible = properties.Count > 0;

            if (properties.Count > 0)
            {
                SelectedPropertiesString = GetSelectedPropertiesString(properties);
            }

            SetLastUpdatedText();

            // The ordinary currency check needs both the display currency and the original
            // currency to be USD.
            var isUSDCurrency = string.Equals(Tag.Price.Currency.Name, "USD",
                                    StringComparison.CurrentCultureIgnoreCase) &&
                                string.Equals(Tag.Price.OriginalCurrency, "USD", StringComparison.CurrentCultureIgnoreCase);

            var isTagInStock = Tag.LabelType != TagLabelType.SoldOut && Tag.LabelType != TagLabelType.OutOfStock;

            // Because && binds tighter than ||, buy-now needs TormeTor to be available, a
            // compatible rule id and stock. It also needs either the full USD check or an internal
            // user whose display currency alone is USD.
            IsBuyNowAvailable = walletService.IsTormeTorAvailable &&
                                isRuleIdCompatibleWithTormeTor &&
                                (isUSDCurrency || UserHelper.IsInternalUser(SharedPreferences.UserEmail) &&
                                string.Equals(Tag.Price.Currency.Name, "USD", StringComparison.CurrentCultureIgnoreCase)) &&
                                isTagInStock;

            // With no properties at all, zero selected equals zero required, so the flag is true.
            _isAllPropertiesSelected = IsAllPropertiesSelected();

            // Buy-now tags show CheckAvailability when every property is chosen and BuyNow
            // otherwise; other tags show ViewOn followed by the retailer name.
            BuyButtonText = IsBuyNowAvailable ?
                _isAllPropertiesSelected ? AppResources.CheckAvailability :
                    AppResources.BuyNow
                : AppResources.ViewOn + Tag.RetailerName;

            CurrentPrice = Tag.Price.CurrentPrice.Humanized;
            OriginalPrice = Tag.OriginalPrice;

            // Store discounts are applied only to buy-now tags whose full price is above 20.
            if (IsBuyNowAvailable && Tag.Price.CurrentPrice.Full > 20.0)
            {
                InitializeDiscount();
            }

            ItemImages = GetTagImages();

            IsTormeTorAvailable = walletService.IsTormeTorAvailable;
            // A new cache here drops availability results stored for earlier selections.
            _cachedData = new MemoryCache<CachedTagModel>();
        }

        private async Task SetUpPriceEvolutionAsync()
        {
            var priceEvolutionResponse = await TagService.GetPriceEvolutionModelAsync(Tag.Id);
            // The chart is enabled only when the response lists at least one real price index.
            IsPriceEvolutionEnabled = priceEvolutionResponse?.RealPricesIndexes?.Any() ?? false;

            if (priceEvolutionResponse != null && IsPriceEvolutionEnabled)
            {
                // Dates and Prices are read as parallel lists, so each date's point takes the
                // price at the same index; an unparsable date gets the label "-".
                var priceEvolutionEntries = priceEvolutionResponse.Dates.Select((t, i) =>
                {
                    return new ChartEntry(priceEvolutionResponse.Prices[i])
                    {
                        Label = DateTime.TryParse(t, out var dateTime) ? dateTime.ToShortMonthDayValue() : "-",
                        ValueLabel = $"{priceEvolutionResponse.CurrencySymbol} {priceEvolutionResponse.Prices[i]}",
                        IsRealValue = i == 0 ||
                                      i == priceEvolutionResponse.Dates.Count - 1 ||
                                      (priceEvolutionResponse.RealPricesIndexes?.Contains(i) == true)
                    };
                }).ToList();

                // A single entry is copied to the front and the back, giving three equal points
                // for the chart.
                if (priceEvolutionEntries.Count < 2)
                {
                    priceEvolutionEntries.Insert(0, priceEvolutionEntries[0]);
                    priceEvolutionEntries.Add(priceEvolutionEntries.Last());
                }

                PriceEvolutionEntries = priceEvolutionEntries;
            }
        }

        private Task OnEditCommand()
        {
            var parameters = new Dictionary<string, string>()
            {
                { "tag_id", Tag.Id.ToString() }
            };

            // Uses the same "properties" event name as OnOpenPropertiesPopupCommand before opening
            // the tag's settings popup.
            TrackClickEvent("properties", parameters);

            return DialogService.ShowPopup<PopupResult, ProductSettingsPopupViewModel>(new ProductSettingsPopupViewModel(Tag));
        }

        private Task OnShareCommand()
        {
            var parameters = new Dictionary<string, string>()
            {
                { "tag_id", Tag.Id.ToString() }
            };

            TrackClickEvent("share", parameters);

            // Shares the tag's SeoLink with the localized sharing title and message.
            return SocialSharingService.ShareAsync(AppResources.MainMyItemsSharingMessageTitle, AppResources.MainMyItemsSharingMessageText, Tag.SeoLink);
        }

        private async Task OnRemoveCommand()
        {
            var parameters = new Dictionary<string, string>()
            {
                { "tag_id", Tag.Id.ToString() }
            };

            TrackClickEvent("delete", parameters);

            // The page is popped first and only then is RemoveTagAction invoked, so the handler
            // runs after this page has left the navigation stack.
            await NavigationService.PopAsync(true);

            RemoveTagAction?.Invoke(Tag);
        }

        private async Task OnOpenPropertiesPopupCommand()
        {
            var parameters = new Dictionary<string, string>()
            {
                { "tag_id", Tag.Id.ToString() }
            };

            TrackClickEvent("properties", parameters);

            var properties = TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties);
            // The popup gets the shared cache and edits the tag's selection; the summary is then
            // rebuilt from the popup's property list.
            var viewModel = new TagPropertiesViewModel(Tag, _cachedData)
            {
                PropertiesList = properties
            };

            await DialogService.ShowPopup<PopupResult, TagPropertiesViewModel>(viewModel);

            SelectedPropertiesString = GetSelectedPropertiesString(viewModel.PropertiesList);

            _isAllPropertiesSelected = IsAllPropertiesSelected();
            
            // Only a complete selection on a buy-now tag changes the button and prices; otherwise
            // the button text stays as it was.
            if (_isAllPropertiesSelected && IsBuyNowAvailable)
            {
                BuyButtonText = AppResources.CheckAvailability;

                var selectedProperties = TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties);
                var selectedPropertiesDict = TagHelper.GetAllSelectedItemsDictionary(selectedProperties);

                // Shows the cached price for this exact selection if an earlier check found it
                // available, and otherwise falls back to the tag's own price.
                UpdateSnrtPrice(selectedPropertiesDict);
            }
        }

        private string GetSelectedPropertiesString(List<TagPropertyModel> properties)
        {
            var selectedProperties = TagHelper.GetAllSelectedItemsDictionary(properties);

            // When every property has a non-empty value, the result is just the values joined by
            // ", ".
            if (selectedProperties.Count(x => !string.IsNullOrEmpty(x.Value)) == properties.Count)
            {
                var allPropertiesSelected = selectedProperties.GetValuesAsString(", ");

                return allPropertiesSelected;
            }
            else
            {
                // Otherwise the selected values come first, with the first character upper-cased,
                // followed by the unselected properties formatted by GetKeysAsString with the
                // Select resource. That second part is lower-cased when it follows selected
                // values. For example, Color=Red with Size unselected gives "Red, " followed by
                // the lower-cased text for Size.
                var stringBuilder = new StringBuilder();
                var selectedPropertiesString = selectedProperties.GetValuesAsString(", ");
                // Properties are matched to selected keys by PropertyName, and a key whose value
                // is empty counts as not selected.
                var selectedKeys = selectedProperties.Where(x => !string.IsNullOrEmpty(x.Value)).Select(i => i.Key);

                var notSelectedCollection = properties.Where(x => !selectedKeys.Contains(x.PropertyName));
                var notSelectedProperties = notSelectedCollection.GetKeysAsString(", ", AppResources.Select);

                stringBuilder.Append(selectedPropertiesString.FirstCharToUpper());

                if (!string.IsNullOrEmpty(notSelectedProperties) && !string.IsNullOrEmpty(selectedPropertiesString))
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.Append(string.IsNullOrEmpty(selectedPropertiesString) ? notSelectedProperties : notSelectedProperties?.ToLower() ?? "");

                return stringBuilder.ToString();
            }
        }

        private async Task OnBuyCommandAsync()
        {
            if (IsBuyNowAvailable)
            {
                // The analytics action name follows the current button text.
                var buttonNameAction = BuyButtonText.Equals(AppResources.CheckAvailability) ? "check_availability" : "buy";

                TrackClickEvent(buttonNameAction);

                // Tags without visible properties go straight to the availability check.
                if (IsPropertiesVisible)
                {
                    if (_isAllPropertiesSelected)
                    {
                        await StartSntr();                        
                    }
                    else
                    {
                        var properties = TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties);
                        // The extra true argument sets this popup apart from the one opened by
                        // OnOpenPropertiesPopupCommand. Only a popup closing with AutoClose
                        // continues to StartSntr; any other result ends the flow.
                        var viewModel = new TagPropertiesViewModel(Tag, _cachedData, true)
                        {
                            PropertiesList = properties
                        };

                        var result = await DialogService.ShowPopup<PopupResult, TagPropertiesViewModel>(viewModel);

                        if (result == PopupResult.AutoClose)
                        {
                            SelectedPropertiesString = GetSelectedPropertiesString(viewModel.PropertiesList);

                            _isAllPropertiesSelected = IsAllPropertiesSelected();
                            if (_isAllPropertiesSelected)
                            {
                                BuyButtonText = AppResources.CheckAvailability;
                            }

                            await StartSntr();
                        }
                    }
                }
                else
                {
                    await StartSntr();
                }
            }
            else
            {
                // Tags without buy-now open through the tag's own in-app display.
                await Tag.ShowTagInappAsync();
            }
        }

        private async Task ShowReviewOrderPage(TagDataModel tag = null)
        {
            // A null tag does nothing; otherwise the order review page gets the scraped tag data
            // together with this tag's retailer logo.
            if (tag != null)
            {
                var vm = new ReviewOrderViewModel(tag)
                {
                    Context =
                    {
                        RetailerLogo = Tag.RetailerLogo
                    }
                };
                await NavigationService.NavigateToAsync<ReviewOrderViewModel>(vm);
            }
        }

        private async Task OnShowSimilarItemCommand(SimilarTag similarItem)
        {
            TrackClickEvent("similar_product", "similar_tags");

            // The relative URL carries the user id, the similar tag's id and rule name, and a
            // platform-specific source name. It opens in the in-app browser with that tag's rule
            // id.
            var tagUrl = RedirectHelper.GetRelativeTagUrl(SharedPreferences.UserId, similarItem.Id, similarItem.RuleName,
                DeviceExtensions.OnPlatform("iPhoneDashboard", "AndroidDashboard"), false); // deep link
            await WebBrowserLauncher.OpenLinkInAppAsync(tagUrl, similarItem.RuleName, ruleId: similarItem.RuleId);
        }

        private async Task OnOpenReviewPageCommand()
        {
            // Hands over the reviews loaded in InitializeAsync as an already completed task;
            // _reviewModel is still null if they have not been loaded yet.
            var vm = new ReviewsViewModel(Task.FromResult(_reviewModel));

            await NavigationService.NavigateToAsync<ReviewsViewModel>(vm);
        }

        /// <summary>
        /// Check if all properties are selected
        /// </summary>
        private bool IsAllPropertiesSelected()
        {
            // Compares the number of properties with the number of non-empty selected values. For
            // example, three properties with only Color and Size chosen give 3 against 2, so
            // false. A tag with no properties gives 0 against 0, so true.
            var selectedProperties = TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties);
            var selectedPropertiesDict = TagHelper.GetAllSelectedItemsDictionary(selectedProperties);
            var validProperties = selectedPropertiesDict.Count(x => !string.IsNullOrEmpty(x.Value));
            
            return selectedProperties.Count == validProperties;
        }

        /// <summary>
        /// Check properties and cache storage, calls to server if properties do not match with cached data.
        /// </summary>
        private async Task StartSntr()
        {
            // Shows the checking state while the background work below runs, then sets the button
            // back to CheckAvailability once that work returns.
            BuyButtonText = AppResources.CheckingAvailability;
            IsCheckingAvailability = true;
            
            // Cancels the earlier check's source and creates a new one for this run, which
            // OnDisappearing can then cancel.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            await Task.Run(async () =>
            {
                var properties = TagHelper.GetProperties(Tag.AllProperties, Tag.SelectedProperties);
                var selectedProperties = TagHelper.GetAllSelectedItemsDictionary(properties);

                // Cancellation is checked before the cache lookup and again after the API call, so
                // a cancelled run ends without a popup or toast from those points.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                var cacheKey = TagHelper.CreateCashKey(selectedProperties);

                // A cached result skips the network call and goes straight to ProceedSnrt.
                if (_cachedData.IsCashed(cacheKey))
                {
                    DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
                    {
                        await ProceedSnrt(_cachedData.Get(cacheKey));
                    });
                }
                else
                {
                    var kpayService = DependencyService.Container.Resolve<TormeTorAPIService>();
                    // The request carries the tag's origin URL, its display currency and the
                    // selected values.
                    var response = await kpayService.GetProductDetailsAsync(new ProductDetailsRequestModel
                    {
                        Url = Tag.OriginUrl,
                        Currency = Tag.Price.Currency.Name,
                        Properties = selectedProperties,
                    });

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
                    {
                        if (response.Success)
                        {
                            // On success, mismatches between the response and the local choice are
                            // reported. The response's properties are then overwritten with the
                            // local ones, so the cached tag data holds the selection made on this
                            // page.
                            LogSnrtStateIfNeeded(response.Data, selectedProperties);

                            response.Data.ProductScrappingEntityModel.ProductScrappingModel.TagModel.Properties =
                                GetLocalPropertiesForSntrResponse(properties, selectedProperties);

                            var cachedModel = CreateAndCacheTagData(response.Data, cacheKey);

                            // The price update runs after caching, because UpdateSnrtPrice reads
                            // the result back from the cache by the same key.
                            UpdateSnrtPrice(selectedProperties);
                            await ProceedSnrt(cachedModel);
                        }
                        else
                        {
                            // A failed call shows the general error toast and caches nothing, so
                            // the next attempt calls the service again.
                            await ShowSnrtErrorToast(AppResources.SnrtLoadingTimeoutDescription, AppResources.WeHitSnagFillingYourShoppingCart, "general_error_toast");
                        }
                    });
                }
            }, _cancellationTokenSource.Token);

            IsCheckingAvailability = false;
            BuyButtonText = AppResources.CheckAvailability;
        }

        private Dictionary<string, Dictionary<string, string[]>> GetLocalPropertiesForSntrResponse(List<TagPropertyModel> properties, Dictionary<string, string> selectedProperties)
        {
            // For each selected property found by exact PropertyName, builds a one-entry map from
            // the chosen value to all option names. For example, Size=M with options S, M and L
            // gives {"Size": {"M": ["S","M","L"]}}. Selected keys with no matching property are
            // left out.
            var response = new Dictionary<string, Dictionary<string, string[]>>();

            foreach (var selectedProperty in selectedProperties)
            {
                var property = properties.FirstOrDefault(x => string.Equals(x.PropertyName, selectedProperty.Key));

                if (property != null)
                {
                    var props = new Dictionary<string, string[]>
                    {
                        { selectedProperty.Value, property.Options.Select(x => x.OptionName).ToArray() }
                    };

                    response.Add(selectedProperty.Key, props);
                }
            }

            return response;
        }

        private void LogSnrtStateIfNeeded(GetTagDetailsByUrlResponseModel model, Dictionary<string, string> selectedProperties)
        {
            // Collects mismatches between the local selection and the response's properties, and
            // reports them with the tag URL, the local selection and the whole response serialized
            // as JSON; nothing is reported when they agree.
            var errorsDictionary = new Dictionary<string, string>();

            try
            {
                var snrtResponseProperties = model.ProductScrappingEntityModel.ProductScrappingModel.TagModel.Properties;

                var localTagProperties = new List<SimpleTagPropertyModel>();
                var snrtResponseTagProperties = new List<SimpleTagPropertyModel>();

                if (selectedProperties != null)
                {
                    localTagProperties = selectedProperties
                        .Select(x => new SimpleTagPropertyModel(x.Key, x.Value, null)).ToList();
                }

                if (snrtResponseProperties != null)
                {
                    // Each response property maps the chosen value to its options: the first key
                    // becomes the selected value and the first entry's value is passed as the
                    // third argument.
                    snrtResponseTagProperties = snrtResponseProperties.Select(x =>
                        new SimpleTagPropertyModel(x.Key, x.Value.Keys.FirstOrDefault(),
                            x.Value.Any() ? x.Value.First().Value : null)).ToList();
                }

                // After the count check, property names and selected values are compared ignoring
                // case.
                if (localTagProperties.Count != snrtResponseTagProperties.Count)
                {
                    errorsDictionary.Add("Quantity error", $"Quantity does not match! Local count {localTagProperties.Count}, count from response {snrtResponseTagProperties.Count}");
                }

                foreach (var localTagProperty in localTagProperties)
                {
                    var responseTagProperty = snrtResponseTagProperties.FirstOrDefault(x => string.Equals(x.PropertyName, localTagProperty.PropertyName, StringComparison.CurrentCultureIgnoreCase));

                    if (responseTagProperty == null)
                    {
                        errorsDictionary.Add("No property error", $"Response does not have {localTagProperty.PropertyName} property, but we have one locally.");
                    }
                    else if (string.IsNullOrEmpty(responseTagProperty.SelectedValue) && !string.IsNullOrEmpty(localTagProperty.SelectedValue))
                    {
                        errorsDictionary.Add("No selected property error", $"Response has NO selected value for property {responseTagProperty.PropertyName}, locally value - {localTagProperty.SelectedValue}");
                    }
                    else if (!string.Equals(responseTagProperty.SelectedValue, localTagProperty.SelectedValue, StringComparison.CurrentCultureIgnoreCase))
                    {
                        errorsDictionary.Add("Selected property dose not match error", $"Response selected property - {responseTagProperty.SelectedValue}, locally - {localTagProperty.SelectedValue}");
                    }
                }

                if (errorsDictionary.Any())
                {
                    errorsDictionary.Add("Tag URL", Tag.OriginUrl ?? "");
                    errorsDictionary.Add("Selected properties locally", JsonConvert.SerializeObject(selectedProperties) ?? "");
                    errorsDictionary.Add("Response", JsonConvert.SerializeObject(model) ?? "");
                    
                    AnalyticsService.TrackException(new ProductPageSNRTException("Smth went wrong when trying to setup selected properties from SNRT response."), nameof(LogSnrtStateIfNeeded), errorsDictionary);
                }
            }
            catch (Exception e)
            {
                // Any exception during the comparison is reported with the errors gathered so far,
                // and is not rethrown to StartSntr.
                AnalyticsService.TrackException(new ProductPageSNRTException("Smth went wrong when trying to setup selected properties from SNRT response.", e), nameof(LogSnrtStateIfNeeded), errorsDictionary);
            }
        }

        private CachedTagModel CreateAndCacheTagData(GetTagDetailsByUrlResponseModel productScrappingModel, string cacheKey)
        {
            var cachedModel = new CachedTagModel();
            // A response counts as received only if it is valid and its scraping status is
            // Success. Anything else, or an unsupported currency, is cached as an error without
            // tag data.
            var isProductScrappingReceived =
                productScrappingModel.IsValid && productScrappingModel.ProductScrappingEntityModel.Status ==
                ProductScrappingEntityModel.ProductScrappingStatus.Success;

            if (isProductScrappingReceived)
            {
                var tagData = new TagDataModel(productScrappingModel.ProductScrappingEntityModel, Tag.OriginUrl);
                if (!TagHelper.IsSupportedCurrency(tagData))
                {
                    cachedModel.HasErrors = true;
                    cachedModel.IsOutOfStock = false;
                    cachedModel.TagModel = null;
                }
                else if (!productScrappingModel.ProductScrappingEntityModel.ProductScrappingModel.TagModel.StockStatus)
                {
                    cachedModel.IsOutOfStock = false;
                    cachedModel.HasErrors = false;
                    cachedModel.TagModel = tagData;
                }
                else
                {
                    cachedModel.IsOutOfStock = true;
                    cachedModel.HasErrors = false;
                    cachedModel.TagModel = tagData;
                }
            }
            else
            {
                cachedModel.HasErrors = true;
                cachedModel.IsOutOfStock = false;
                cachedModel.TagModel = null;
            }

            // The first result for a key is kept; a later one for the same key is returned but not
            // cached.
            if (!_cachedData.IsCashed(cacheKey))
            {
                _cachedData.Add(cacheKey, cachedModel);
            }

            return cachedModel;
        }

        private async Task ProceedSnrt(CachedTagModel cachedModel)
        {
            // Checks run in order: an available model opens the order review page, then errors
            // give the general toast, then out of stock gives the out-of-stock toast. A model
            // matching none of these does nothing.
            if (cachedModel.IsAvailable)
            {
                await ShowReviewOrderPage(cachedModel.TagModel);
            }
            else if (cachedModel.HasErrors)
            {
                await ShowSnrtErrorToast(AppResources.SnrtLoadingTimeoutDescription, AppResources.WeHitSnagFillingYourShoppingCart, "general_error_toast");
            }
            else if (cachedModel.IsOutOfStock)
            {
                await ShowSnrtErrorToast(AppResources.ItemIsOutOfStock, AppResources.WeLetYouKnowWhenItsBack, "out_of_stock_toast");
            }
        }

        /// <summary>
        /// Get pair between selected properties and their cached data to get updated prices for specific product selection
        /// </summary>
        private void UpdateSnrtPrice(Dictionary<string, string> selectedProperties)
        {
            var cacheKey = TagHelper.CreateCashKey(selectedProperties);

            // Only a cached, available result replaces the shown prices. Its discounted text is
            // Price minus DiscountAmount; for example, 40 minus 6 gives "$34.00".
            if (_cachedData.IsCashed(cacheKey) && _cachedData.Get(cacheKey).IsAvailable)
            {
                var cachedModel = _cachedData.Get(cacheKey);
                CurrentPrice = cachedModel.TagModel.PriceString;
                OriginalPrice = cachedModel.TagModel.OriginalPriceString;
                HasDiscount = cachedModel.TagModel.HasDiscount;
                
                // When the cached model has no discount, only HasDiscount changes and
                // PriceWithDiscount keeps its previous text.
                if (HasDiscount)
                {
                    HasDiscount = true;
                    
                    var discountPrice = cachedModel.TagModel.Price - cachedModel.TagModel.DiscountAmount;
                    PriceWithDiscount = $"${discountPrice:0.00}";
                }
            }
            else
            {
                // Without such a result the tag's own prices come back, and the store discount is
                // reapplied under the same rule as in SetUpInitialData.
                CurrentPrice = Tag.Price.CurrentPrice.Humanized;
                OriginalPrice = Tag.OriginalPrice;

                if (IsBuyNowAvailable && Tag.Price.CurrentPrice.Full > 20.0)
                {
                    InitializeDiscount();
                }
            }
        }

        private async Task ShowSnrtErrorToast(string errorText, string description, string popupPageName)
        {
            // Shows a warning toast with a Close button; popupPageName is passed as the toast's
            // page name.
            await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(InformationToastType.Warning)
            {
                ButtonText = AppResources.Close,
                Title = errorText,
                PopupPageName = popupPageName,
                Description = description,
            });
        }
    }
}
