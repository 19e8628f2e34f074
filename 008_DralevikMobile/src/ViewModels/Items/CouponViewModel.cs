/*
 * Item view model for one coupon or offer. The model constructor maps a coupon response into
 * display fields, choosing a title fallback and a last-use text, and works out once whether the
 * retailer's stake allows cashback. The view command copies the code when the offer is a coupon
 * and then opens the retailer link through the browser launcher. The notify command only hides its
 * button. Services are resolved from the container on every access.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class CouponViewModel : ExtendedBindableObject, ICouponStrategy
    {
        #region Fields

        readonly double? _stake;
        readonly OfferType _offerType;
        readonly bool _isCashbackAvailable;

        ICommand _copyShopOfferCommand;
        ICommand _notifyMeCommand;

        bool _isVisibleNotifyMe = true;

        /// <summary>
        /// Public readonly field set only by the model constructor; null when the parameterless
        /// constructor is used.
        /// </summary>
        public readonly string CouponCode;

        #endregion

        #region Services

        IClipboardService ClipboardService => DependencyService.Container.Resolve<IClipboardService>();
        ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
        StoreReviewManager StoreReviewManager => DependencyService.Container.Resolve<StoreReviewManager>();
        IToastsService ToastsService => DependencyService.Container.Resolve<IToastsService>();
        WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        #endregion

        #region Properties
        public CouponTextAdEntity EntityType { get; }
        /// <summary>
        /// Commands are created on first read and cached in their fields, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand ViewCommand => _copyShopOfferCommand ?? (_copyShopOfferCommand = new AsyncCommand(OnViewCommand));

        public ICommand NotifyMeCommand => _notifyMeCommand ?? (_notifyMeCommand = new Command(OnNotifyMeCommand));

        public int Id { get; }
        public string LogoUrl { get; }
        public string RetailerName { get; set; }
        public int RetailerId { get; set; }
        public string Title { get; }
        public string NotificationTimeText { get; }
        public bool NotificationWasApplied { get; }
        public string SectionName { get; set; }

        public bool IsVisibleNotifyMe
        {
            get => _isVisibleNotifyMe;
            set => SetField(ref _isVisibleNotifyMe, value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the entity type; the model constructor chains here, so every instance is tagged as
        /// a coupon.
        /// </summary>
        public CouponViewModel()
        {
            EntityType = CouponTextAdEntity.Coupon;
        }

        public CouponViewModel(CouponResponseModel model) : this()
        {
            RetailerId = model.RetailerId;
            CouponCode = model.Code;
            _stake = model.RetailerStake;
            // Derived once from the stake, so the view command passes the same flag to the
            // redirect helper.
            _isCashbackAvailable = _stake.IsCashbackAvailable();

            Id = model.Id;
            _offerType = model.OfferType;
            LogoUrl = model.RetailerLogo;
            RetailerName = model.RetailerName;
            // A null or empty description falls back to the retailer name plus " promo code", e.g.
            // "Shop promo code".
            Title = string.IsNullOrEmpty(model.Description) ? model.RetailerName + " promo code" : model.Description;

            // NotificationWasApplied is true only when a last successful use exists; otherwise the
            // text is the never-applied resource.
            if (model.LastSuccessUse.HasValue)
            {
                NotificationTimeText = model.LastSuccessUse.Value.SetupLastCouponsSuccessUsing();
                NotificationWasApplied = true;
            }
            else
            {
                NotificationTimeText = AppResources.NeverApplied;
            }
        }

        #endregion

        #region Command Handlers

        async Task OnViewCommand()
        {
            TrackClickEvent("get_coupon", SectionName);

            // Only coupon offers copy a code, show the toast and may prompt a store review; other
            // offer types go straight to the link.
            if (_offerType == OfferType.Coupon)
            {
                await ClipboardService.CopyToClipboardAsync(CouponCode);
                await ToastsService.ShowToastAsync(AppResources.MainCouponsTabCouponCopiedMessage);
                StoreReviewManager.AskUserToReviewApplication(StoreReviewTrigger.UseCoupon);
            }

            // The link is opened for every offer type, after any copying, using the retailer ID,
            // name and cashback flag.
            var link = RedirectHelper.GetRelativeRetailerUrl(
                SharedPreferences.UserId, RetailerId,
                RetailerName,
                "MOBILE_COUPONS_page",
                _isCashbackAvailable);

            await WebBrowserLauncher.OpenLinkAsync(link, RetailerName, _stake, retailerId: RetailerId);
        }

        void OnNotifyMeCommand()
        {
            TrackClickEvent("notify");

            // Hides the notify button through the notifying setter; nothing in this class sets it
            // back to true.
            IsVisibleNotifyMe = false;
        }
        #endregion
    }
}
