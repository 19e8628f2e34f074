/*
 * Backs a retailer detail page that can be built from a full response model or from a stored
 * entity. It shows the header values at once, then on initialization and on refresh fetches the
 * retailer with its shop offers and related retailers off the calling thread. It then fills the
 * page on the main thread. The fetched retailer replaces the held model only on refresh or when
 * none was supplied. Its texts feed the what-happens-next, terms and about sections and a FAQ list
 * merged with configured questions. Commands record a click event, then open links, copy coupon
 * codes, switch tabs or expand cut-short content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Storage.Models;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    public class RetailerInfoViewModel : BasePageViewModel
    {
        /// <summary>
        /// Used both as the related-retailers count passed to the service and as the cap on the
        /// related list built from the response.
        /// </summary>
        private const int MAX_HORIZONTAL_ITEMS_COUNT = 10;
        /// <summary>
        /// How many questions are visible before the load-more action appends the rest.
        /// </summary>
        private const int PREVIEW_QUESTIONS_COUNT = 3;

        private List<CashbackRetailerViewModel> _relatedRetailers;
        /// <summary>
        /// Full merged FAQ list, while Questions holds only the visible part; it starts empty so
        /// Skip and Count work before any load.
        /// </summary>
        private List<QuestionModel> _allQuestions = new List<QuestionModel>();
        private ObservableRangeCollection<QuestionModel> _questions;
        private List<ICouponStrategy> _shopOffers;
        private bool _hasRelatedStores;
        private bool _hasCouponsOrDeals;
        private bool _isNeedToShowLoadMoreQuestions;
        private bool _isVisibleAboutReadMore;
        private bool _isVisibleNotifyMe;
        private ICommand _openLinkCommand;
        private ICommand _showRelatedStoresCommand;
        private ICommand _showCouponsAndDealsCommand;
        private ICommand _claimCommand;
        private ICommand _refreshCommand;
        private ICommand _loadMoreQuestionsCommand;
        private ICommand _readTermsAndConditionsCommand;
        private ICommand _readMoreAboutCommand;
        private ICommand _selectCouponCommand;
        private ICommand _openRetailerCommand;
        private ICommand _cashbackClickedCommand;
        private ICommand _notifyMeCommand;
        private double? _stakeValue;
        private double? _cashbackPlusValue;
        /// <summary>
        /// Untrimmed description; AboutText may hold a shortened form until read-more swaps this
        /// in.
        /// </summary>
        private string _fullAboutText;
        private string _storeLogo;
        private string _brandImage;
        private string _termsAndConditions;
        private string _whatHappensNext;
        private string _aboutText;
        private RetailerResponseModel _retailerModel;
        /// <summary>
        /// Set only by the entity constructor; it supplies the retailer id while no response model
        /// is held.
        /// </summary>
        private readonly RetailerEntity _retailerEntity;

        /// <summary>
        /// Each service property resolves from the container on every access rather than caching an
        /// instance.
        /// </summary>
        private RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();
        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();
        private IClipboardService ClipboardService => DependencyService.Container.Resolve<IClipboardService>();
        private IToastsService ToastsService => DependencyService.Container.Resolve<IToastsService>();
        private StoreReviewManager StoreReviewManager => DependencyService.Container.Resolve<StoreReviewManager>();

        /// <summary>
        /// Prefers the response model's id, then the entity's, else -1. From the entity
        /// constructor, _retailerModel is null until the first successful load, so the entity's
        /// RegionalId is used.
        /// </summary>
        private int GetRetailerId => _retailerModel?.RegionalId ?? _retailerEntity?.RegionalId ?? -1;

        public string StoreLogo
        {
            get => _storeLogo;
            set => SetField(ref _storeLogo, value);
        }

        public string BrandImage
        {
            get => _brandImage;
            set => SetField(ref _brandImage, value);
        }

        public string TermsAndConditions
        {
            get => _termsAndConditions;
            set => SetField(ref _termsAndConditions, value);
        }

        public string WhatHappensNext
        {
            get => _whatHappensNext;
            set => SetField(ref _whatHappensNext, value);
        }

        public double? StakeValue
        {
            get => _stakeValue;
            set => SetField(ref _stakeValue, value);
        }

        public double? CashbackPlusValue
        {
            get => _cashbackPlusValue;
            set
            {
                // SetField reports whether the value changed; the dependent visibility has no
                // backing field, so its change is raised here.
                if (SetField(ref _cashbackPlusValue, value))
                {
                    OnPropertyChanged(nameof(IsVisibleCashbackPlusButton));
                }
            }
        }

        /// <summary>
        /// Derived from CashbackPlusValue on each read; it is refreshed through the setter above.
        /// </summary>
        public bool IsVisibleCashbackPlusButton => CashbackPlusValue.IsPlusPreLaunchAvailable();

        public List<ICouponStrategy> ShopOffers
        {
            get => _shopOffers;
            set => SetField(ref _shopOffers, value);
        }

        public List<CashbackRetailerViewModel> RelatedRetailers
        {
            get => _relatedRetailers;
            set => SetField(ref _relatedRetailers, value);
        }

        public ObservableRangeCollection<QuestionModel> Questions
        {
            get => _questions;
            set => SetField(ref _questions, value);
        }

        public bool HasCouponsOrDeals
        {
            get => _hasCouponsOrDeals;
            set => SetField(ref _hasCouponsOrDeals, value);
        }

        public bool IsNeedToShowLoadMoreQuestions
        {
            get => _isNeedToShowLoadMoreQuestions;
            set => SetField(ref _isNeedToShowLoadMoreQuestions, value);
        }

        public bool HasRelatedStores
        {
            get => _hasRelatedStores;
            set => SetField(ref _hasRelatedStores, value);
        }

        public string AboutText
        {
            get => _aboutText;
            set => SetField(ref _aboutText, value);
        }

        public bool IsVisibleAboutReadMore
        {
            get => _isVisibleAboutReadMore;
            set => SetField(ref _isVisibleAboutReadMore, value);
        }
        public bool IsVisibleNotifyMe
        {
            get => _isVisibleNotifyMe;
            set => SetField(ref _isVisibleNotifyMe, value);
        }

        public ICommand ShowRelatedStoresCommand => _showRelatedStoresCommand ?? (_showRelatedStoresCommand = new Command(OnShowRelatedStoresCommand));
        public ICommand ShowCouponsAndDealsCommand => _showCouponsAndDealsCommand ?? (_showCouponsAndDealsCommand = new Command(OnShowCouponsAndDealsCommand));
        public ICommand OpenLinkCommand => _openLinkCommand ?? (_openLinkCommand = new AsyncCommand<string>(OnOpenLinkCommandAsync));
        public ICommand ClaimCommand => _claimCommand ?? (_claimCommand = new AsyncCommand<CashbackType>(OnClaimCommand));
        public ICommand LoadMoreQuestionsCommand => _loadMoreQuestionsCommand ?? (_loadMoreQuestionsCommand = new Command(OnLoadMoreQuestions));
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new AsyncCommand(OnRefreshCommand));
        public ICommand ReadTermsAndConditionsCommand => _readTermsAndConditionsCommand ?? (_readTermsAndConditionsCommand = new AsyncCommand(OnReadTermsAndConditionsCommandAsync));
        public ICommand ReadMoreAboutCommand => _readMoreAboutCommand ?? (_readMoreAboutCommand = new Command(OnReadMoreAboutCommand));
        public ICommand SelectCouponCommand => _selectCouponCommand ?? (_selectCouponCommand = new AsyncCommand<CouponResponseModel>(OnSelectCouponCommand));
        public ICommand OpenRetailerCommand => _openRetailerCommand ?? (_openRetailerCommand = new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand));
        public ICommand CashbackClickedCommand => _cashbackClickedCommand ?? (_cashbackClickedCommand = new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand));
        public ICommand NotifyMeCommand => _notifyMeCommand ?? (_notifyMeCommand = new Command(OnNotifyMeCommand));

        /// <summary>
        /// A full model is already present, so the header image is set here and the first load
        /// keeps this model.
        /// </summary>
        public RetailerInfoViewModel(RetailerResponseModel retailerModel)
        {
            CanGoBack = true;
            Questions = new ObservableRangeCollection<QuestionModel>();
            _retailerModel = retailerModel;

            Title = retailerModel.Name;
            StoreLogo = retailerModel.LogoImageUri;
            StakeValue = retailerModel.Stake;
            CashbackPlusValue = retailerModel.Stake.GetCashbackPlusValue();
            BrandImage = retailerModel.HeaderImageUri;
        }

        /// <summary>
        /// An entity carries no header image and leaves _retailerModel null; both are filled by the
        /// first successful load.
        /// </summary>
        public RetailerInfoViewModel(RetailerEntity retailerEntity)
        {
            _retailerEntity = retailerEntity;
            CanGoBack = true;
            Questions = new ObservableRangeCollection<QuestionModel>();

            Title = retailerEntity.Name;
            StoreLogo = retailerEntity.LogoImageUri;
            StakeValue = retailerEntity.Stake;
            CashbackPlusValue = retailerEntity.Stake.GetCashbackPlusValue();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            await LoadDataAsync();
        }

        private async Task OnRefreshCommand()
        {
            await LoadDataAsync(isRefreshing: true);
        }

        private async Task OnReadTermsAndConditionsCommandAsync()
        {
            TrackClickEvent("terms");
            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }

        private void OnReadMoreAboutCommand()
        {
            TrackClickEvent("read_mode");

            // Hides the read-more action and replaces the shortened text with the full
            // description.
            IsVisibleAboutReadMore = false;
            AboutText = _fullAboutText;
        }

        private void OnShowRelatedStoresCommand()
        {
            TrackClickEvent("related_stores");
            // Switches to the Home tab with redirection data naming the Cashback tab and the
            // retailer's category ids.
            TabbedPageHelper.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Cashback, _retailerModel.CategoryIds));
        }

        private void OnShowCouponsAndDealsCommand()
        {
            TrackClickEvent("coupons");
            TabbedPageHelper.SetSelectedTab(TabType.Coupons, _retailerModel);
        }

        private void OnLoadMoreQuestions()
        {
            TrackClickEvent("load_more", "faq");

            // Questions already holds the first PREVIEW_QUESTIONS_COUNT items, so only the rest is
            // appended; with 5 questions, 3 are shown and Skip(3) adds 2.
            var elementsToAdd = _allQuestions.Skip(PREVIEW_QUESTIONS_COUNT);
            Questions.AddRange(elementsToAdd);
            IsNeedToShowLoadMoreQuestions = false;
        }

        private async Task OnClaimCommand(CashbackType cashbackType)
        {
            TrackClickEvent(cashbackType.GetDescription());

            // The relative link combines the user id, retailer id, title, a source label and
            // whether StakeValue allows cashback.
            var openDesignatedPageLink = RedirectHelper.GetRelativeRetailerUrl(SharedPreferences.UserId, GetRetailerId, Title, "mobile_designated_store_page", StakeValue.IsCashbackAvailable());
            await WebBrowserLauncher.OpenLinkAsync(openDesignatedPageLink, Title, StakeValue, retailerId: GetRetailerId);
        }

        private async Task OnOpenLinkCommandAsync(string url)
        {
            TrackClickEvent("question");

            // A URL the app can handle through deep linking is not opened in the browser.
            if (!await DeepLinkingHelper.TryHandleUrlSchemeAsync(url))
            {
                await WebBrowserLauncher.OpenLinkAsync(url);
            }
        }

        private async Task OnSelectCouponCommand(CouponResponseModel couponModel)
        {
            var analyticsParameters = new Dictionary<string, string>
            {
                { "coupon_text", couponModel.Code }
            };
            TrackClickEvent("coupon", analyticsParameters);

            // Only coupon offers copy the code, show a toast and may ask for a store review; other
            // offer types go straight to opening the link.
            if (couponModel.OfferType == OfferType.Coupon)
            {
                await ClipboardService.CopyToClipboardAsync(couponModel.Code);
                await ToastsService.ShowToastAsync(AppResources.MainCouponsTabCouponCopiedMessage);
                StoreReviewManager.AskUserToReviewApplication(StoreReviewTrigger.UseCoupon);
            }

            var openDesignatedPageLink = RedirectHelper.GetRelativeRetailerUrl(SharedPreferences.UserId, couponModel.RetailerId, couponModel.RetailerName, "MOBILE_COUPONS_page", couponModel.RetailerStake.IsCashbackAvailable());
            // The link is built from the coupon's retailer fields, while the retailerId argument
            // comes from the page's retailer model.
            await WebBrowserLauncher.OpenLinkAsync(openDesignatedPageLink, couponModel.RetailerName, couponModel.RetailerStake, retailerId: _retailerModel.RegionalId);
        }

        private void OnNotifyMeCommand()
        {
            TrackClickEvent("notify");
            IsVisibleNotifyMe = false;
        }

        private async Task LoadDataAsync(bool isRefreshing = false)
        {
            // True only for a refresh; it is reset after the fetch whether or not the fetch
            // succeeded.
            IsRefreshing = isRefreshing;

            var extendedRetailerResponse = await Task.Run(async () =>
            {
                var response = await RetailerService.GetRetailerWithRelatedRetailersAsync(GetRetailerId, MAX_HORIZONTAL_ITEMS_COUNT);
                return response;
            });

            IsRefreshing = false;

            // A null or unsuccessful response leaves every section as it was.
            if (extendedRetailerResponse?.IsSuccess == true)
            {
                // The UI-bound properties are set on the main thread.
                await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
                {
                    var retailer = extendedRetailerResponse.Data.Retailer;

                    // Keeps a header image already set from the response model; fills it only in
                    // the entity case.
                    if (string.IsNullOrEmpty(BrandImage))
                    {
                        BrandImage = retailer.HeaderImageUri;
                    }

                    // On first load with a supplied model that model is kept; a refresh or the
                    // entity case adopts the fetched retailer.
                    if (isRefreshing || _retailerModel == null)
                    {
                        _retailerModel = retailer;
                    }

                    // This order matters: what-happens-next and terms are set first because
                    // SetAboutText passes them to the shortening call.
                    SetWhatHappensNext(_retailerModel);
                    SetTermsAndConditions(_retailerModel);
                    SetAboutText(_retailerModel);
                    await SetQuestionsAsync(_retailerModel);
                    UpdateShopOffersAndRetailers(extendedRetailerResponse.Data.ShopOffers, extendedRetailerResponse.Data.RelatedRetailers);
                });
            }
        }

        private void SetWhatHappensNext(RetailerResponseModel model)
        {
            // Falls back to the resource text when the model or its value is null or empty.
            WhatHappensNext = string.IsNullOrEmpty(model?.WhatHappensNext) ? AppResources.WhatHappensNextText : model.WhatHappensNext;
        }

        private void SetTermsAndConditions(RetailerResponseModel model)
        {
            TermsAndConditions = string.IsNullOrEmpty(model?.SpecialTermsAndConditions) ? AppResources.TermsAndConditionsText : model.SpecialTermsAndConditions;
        }

        private void SetAboutText(RetailerResponseModel model)
        {
            // If the description is null or empty, AboutText and the read-more flag keep their
            // previous values.
            _fullAboutText = model?.Description;

            if (!string.IsNullOrEmpty(_fullAboutText))
            {
                AboutText = _fullAboutText.GetShortenStringByMaxLength(WhatHappensNext, TermsAndConditions);
                // Read-more is offered only when shortening dropped characters.
                IsVisibleAboutReadMore = AboutText.Length != _fullAboutText.Length;
            }
        }

        private async Task SetQuestionsAsync(RetailerResponseModel retailer)
        {
            var allQuestions = new List<QuestionModel>();

            // Retailer questions come first, followed by the configured feature's questions.
            if (retailer?.FAQ != null && retailer.FAQ.Any())
            {
                allQuestions.AddRange(retailer.FAQ);
            }

            var faqModel = await FeaturesConfigurationService.GetFeatureAsync<CashbackFAQFeatureModel>();
            if (faqModel != null && faqModel.Questions.Any())
            {
                allQuestions.AddRange(faqModel.Questions);
            }

            // An empty merge keeps the previous list, so a refresh that returns no questions still
            // shows the old ones.
            if (allQuestions.Any())
            {
                _allQuestions = allQuestions;
            }
            // With 5 questions the flag is true and 3 are shown; with exactly 3 it is false.
            IsNeedToShowLoadMoreQuestions = _allQuestions.Count > PREVIEW_QUESTIONS_COUNT;
            // A new collection replaces the old one, so repeated loads do not duplicate questions.
            Questions = new ObservableRangeCollection<QuestionModel>(_allQuestions.Take(PREVIEW_QUESTIONS_COUNT));
        }

        private void UpdateShopOffersAndRetailers(List<CouponResponseModel> shopOffers, List<RetailerResponseModel> relatedRetailers)
        {
            // The flags are only ever set to true, so an empty result on refresh leaves earlier
            // offers and the section visible.
            if (shopOffers != null && shopOffers.Any())
            {
                HasCouponsOrDeals = true;
                ShopOffers = shopOffers
                    .Select(shopOffer => shopOffer.BuildCouponViewModel())
                    .ToList();
            }

            if (relatedRetailers != null && relatedRetailers.Any())
            {
                HasRelatedStores = true;
                // Take caps the list at MAX_HORIZONTAL_ITEMS_COUNT whatever the response size.
                RelatedRetailers = relatedRetailers
                    .Select(r => new CashbackRetailerViewModel(new RetailerCommandParameter(RetailerGroup.Cashback, r)))
                    .Take(MAX_HORIZONTAL_ITEMS_COUNT)
                    .ToList();
            }
        }
    }
}
