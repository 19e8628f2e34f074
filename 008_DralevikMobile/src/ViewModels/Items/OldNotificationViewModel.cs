/*
 * Presents one entry of the older, retailer-grouped notification list, either a coupon or a saved
 * tag, and handles opening it and its options menu. Both public constructors first run a shared
 * private constructor that sets the retailer, the removal callback, the time text and whether
 * reminder actions are enabled, then fill their own type-specific fields. Tapping a coupon copies
 * its code and opens the retailer page; tapping a tag opens a link whose source string comes from
 * HandleTagFilterType. The menu either deletes the notification after confirmation, taking it off
 * the list only when the server reports success, or schedules a reminder, which disables further
 * reminder actions.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class OldNotificationViewModel : BaseNotificationViewModel
    {
        /// <summary>
        /// Markers are compared after lowercasing and removing spaces, so "On Sale" and "Sold Out"
        /// match these keys.
        /// </summary>
        private const string SOLD_OUT_KEY = "soldout";
        private const string ON_SALE_KEY = "onsale";

        private OfferType _offerType;

        private readonly NotificationModel _innerModel;

        private bool _isEnabledActions;

        private ICommand _viewCommand;

        private ICommand _showMenuCommand;

        /// <summary>
        /// Supplied by the owner. It is called with the retailer Id and the notification Id after a
        /// successful server deletion.
        /// </summary>
        private Action<int, int> RemoveItemById;

        private INotificationsService NotificationsService => DependencyService.Container.Resolve<INotificationsService>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private IClipboardService ClipboardService => DependencyService.Container.Resolve<IClipboardService>();

        private IToastsService ToastsService => DependencyService.Container.Resolve<IToastsService>();

        private StoreReviewManager StoreReviewManager => DependencyService.Container.Resolve<StoreReviewManager>();

        public ICommand ViewCommand => _viewCommand ??= new AsyncCommand(OnViewCommandAsync);

        public ICommand ShowMenuCommand => _showMenuCommand ??= new AsyncCommand(OnShowMenuCommandAsync);

        public int RetailerId { get; }

        public new int Id { get; set; }

        public new string NotificationTimeText { get; set; }

        public TagLabelType LabelType { get; set; }

        public new bool HasMarker { get; set; }

        public string Title { get; set; }

        public string RetailerName { get; set; }

        public string ImageUrl { get; set; }

        public string LogoUrl { get; set; }

        public bool IsCurrentPriceAvailable { get; }

        public bool IsOriginalPriceAvailable { get; }

        public bool IsCashbackAvailable { get; set; }

        public bool IsCashbackPlusAvailable { get; set; }

        public double Price { get; set; }

        public double? Stake { get; set; }

        public double? StakePlus { get; set; }

        public FormattedString CurrentPrice { get; }

        public string OriginalPrice { get; }

        public bool IsCoupon { get; set; }

        public string CouponCode { get; set; }

        public new bool NotificationWasApplied { get; }

        /// <summary>
        /// Shared setup for both public constructors. An entry counts as a coupon only when it has
        /// no tag and does have a coupon, so a model with both is treated as a tag.
        /// </summary>
        private OldNotificationViewModel(int retailerId, string retailerName, Action<int, int> removeItemById, NotificationModel parentModel)
        {
            PageName = "notifications";
            IsCoupon = parentModel.Tag == null && parentModel.Coupon != null;
            RetailerName = retailerName;
            RetailerId = retailerId;
            RemoveItemById = removeItemById;
            _innerModel = parentModel;
            if (IsCoupon)
            {
                // Coupons show when they were last used successfully. Without such a use, they
                // show the never-applied text and NotificationWasApplied is set true. Tag entries
                // show the notification's creation time, or null when it has none.
                if (parentModel.Coupon.LastSuccessUse != null)
                {
                    NotificationTimeText = parentModel.Coupon.LastSuccessUse.Value.ToRelativeTimeString();
                }
                else
                {
                    NotificationTimeText = AppResources.NeverApplied;
                    NotificationWasApplied = true;
                }
            }
            else
            {
                NotificationTimeText = _innerModel.CreatedAt?.ToRelativeTimeString();
            }

            // Entries already waiting in the reminder queue start with reminder actions disabled.
            _isEnabledActions = !parentModel.InReminderQueue;
        }

        /// <summary>
        /// Coupon entry: cashback availability comes from the retailer stake passed in, not from
        /// the coupon itself.
        /// </summary>
        public OldNotificationViewModel(CouponResponseModel couponModel, NotificationModel parentModel, int retailerId,
                                     string retailerName, double? retailerStake, Action<int, int> removeItemById)
            : this(retailerId, retailerName, removeItemById, parentModel)
        {
            Title = couponModel.Description;
            LogoUrl = couponModel.RetailerLogo;
            CouponCode = couponModel.Code;
            _offerType = couponModel.OfferType;
            Id = _innerModel.Id;
            Stake = retailerStake;
            IsCashbackAvailable = Stake.IsCashbackAvailable();
        }

        /// <summary>
        /// Tag entry: the stake and cashback availability come from the tag itself.
        /// </summary>
        public OldNotificationViewModel(TagResponseModel tagModel, NotificationModel parentModel, int retailerId, string retailerName,
                                     Action<int, int> removeItemById)
            : this(retailerId, retailerName, removeItemById, parentModel)
        {
            Stake = tagModel.Stake;
            IsCashbackAvailable = tagModel.Stake.IsCashbackAvailable();
            LogoUrl = tagModel.ImageUrl;
            CurrentPrice = tagModel?.Price != null ? TagViewModel.GetCurrentPriceFormattedString(tagModel.Price.CurrentPrice, tagModel.Price.Currency.Symbol) : string.Empty;
            OriginalPrice = tagModel?.Price != null ? TagViewModel.GetOriginalPriceString(tagModel.Price.OriginalPrice, tagModel.Price.Currency.Symbol) : string.Empty;
            // A null marker becomes empty, which leaves the current price visible and the original
            // price hidden. "Sold Out" hides the current price and, with it, the original price.
            // "On Sale" shows both.
            string lowerMarker = tagModel.Marker?.ToLowerInvariant().Replace(" ", string.Empty) ?? string.Empty;
            bool isSale = lowerMarker.Equals(ON_SALE_KEY);
            IsCurrentPriceAvailable = !lowerMarker.Equals(SOLD_OUT_KEY);
            IsOriginalPriceAvailable = IsCurrentPriceAvailable && isSale;
            Id = _innerModel.Id;
            ImageUrl = tagModel.ImageUrl;
            Title = tagModel.Name;
            // Only typed notifications get a label. Here only the LabelType set by
            // HandleTagFilterType is used; its returned string is not kept.
            HasMarker = !string.IsNullOrEmpty(_innerModel.NotificationType);
            if (HasMarker)
            {
                HandleTagFilterType();
            }
        }

        /// <summary>
        /// Analytics are sent before the action. Coupon clicks add the code to the arguments and
        /// use the get_coupon event name; tag clicks use notification.
        /// </summary>
        private async Task OnViewCommandAsync()
        {
            var arguments = new System.Collections.Generic.Dictionary<string, string>
            {
                { "notification_id", Id.ToString() }
            };
            if (IsCoupon)
            {
                arguments.Add("coupon_text", CouponCode);
            }

            TrackClickEvent(IsCoupon ? "get_coupon" : "notification", RetailerName, arguments);

            if (IsCoupon)
            {
                await OnCopyShopOfferAsync();
            }
            else
            {
                await OnViewTagAsync();
            }
        }

        /// <summary>
        /// The source is the platform name plus a suffix for the notification type, for example the
        /// platform name followed by NotificationSaleAlert for a sale alert. An unknown type leaves
        /// just the platform name. After the browser call returns, the store review prompt is
        /// offered with the alert-click trigger.
        /// </summary>
        private async Task OnViewTagAsync()
        {
            string platform = DependencyService.Container.Resolve<IDeviceInfoService>().GetPlatformName();
            string source = HandleTagFilterType(platform);
            var tagId = _innerModel.Tag.Id;
            string tagUrl = RedirectHelper.GetRelativeTagUrl(SharedPreferences.UserId, tagId, RetailerName, source, _innerModel.Tag.Stake.IsCashbackAvailable());

            await WebBrowserLauncher.OpenLinkAsync(tagUrl, RetailerName, Stake, retailerId: RetailerId);
            Services.DependencyService.Container.Resolve<StoreReviewManager>()
                    .AskUserToReviewApplication(StoreReviewTrigger.ClickAlert);
        }

        /// <summary>
        /// Only offers of type Coupon copy the code, show the copied toast and offer a review
        /// prompt. Every offer type then opens the retailer's coupons page link.
        /// </summary>
        private async Task OnCopyShopOfferAsync()
        {
            var arguments = new System.Collections.Generic.Dictionary<string, string>
            {
                { "coupon_id", Id.ToString() },
                { "coupon_text", CouponCode }
            };
            TrackClickEvent("coupons", arguments);

            if (_offerType == OfferType.Coupon)
            {
                await ClipboardService.CopyToClipboardAsync(CouponCode);
                await ToastsService.ShowToastAsync(AppResources.MainCouponsTabCouponCopiedMessage);
                StoreReviewManager.AskUserToReviewApplication(StoreReviewTrigger.UseCoupon);
            }

            var retailerUrl = RedirectHelper.GetRelativeRetailerUrl(SharedPreferences.UserId, RetailerId, RetailerName, "MOBILE_COUPONS_page", IsCashbackAvailable);
            await WebBrowserLauncher.OpenLinkAsync(retailerUrl, RetailerName, Stake, retailerId: RetailerId);
        }

        /// <summary>
        /// The server call runs only after the user confirms with Ok, behind a please-wait view
        /// that is closed whether or not the deletion succeeded. The row leaves the list only on
        /// success, so after a failed call it stays visible.
        /// </summary>
        private async Task OnRemove()
        {
            if (await DialogService.ShowPopup<PopupResult, RemovePopupViewModel>(new RemovePopupViewModel
            {
                Message = AppResources.NotificationsDeleteText,
                OkButtonText = AppResources.Yes,
                CancelButtonText = AppResources.No,
                IsVisibleCloseButton = true,
                PageName = "remove_notification"
            }, true, true) == PopupResult.Ok)
            {
                DialogService.ShowPleaseWaitView(false);
                if (await NotificationsService.RemoveNotificationAsync(Id))
                {
                    RemoveItemById.Invoke(RetailerId, _innerModel.Id);
                }

                DialogService.ClosePleaseWaitView();
            }
        }

        /// <summary>
        /// The popup receives _isEnabledActions, so it can reflect whether reminders are allowed.
        /// Options act only on an Ok result.
        /// </summary>
        private async Task OnShowMenuCommandAsync()
        {
            var arguments = new System.Collections.Generic.Dictionary<string, string>
            {
                { "notification_id", Id.ToString() }
            };
            TrackClickEvent("3_dots", "notification_menu", arguments);
            var notificationSettings = new RemindMeNotificationsPopupViewModel(_isEnabledActions)
            {
                ImageUrl = ImageUrl,
                RetailerName = RetailerName,
                Title = Title
            };
            if (await DialogService.ShowPopup<PopupResult, RemindMeNotificationsPopupViewModel>(notificationSettings, true, true) == PopupResult.Ok)
            {
                TrackClickEvent(notificationSettings.SelectedOption.GetDescription(), "notification_menu", arguments);
                switch (notificationSettings.SelectedOption)
                {
                    case OldNotificationSetting.Clear:
                        await OnRemove();
                        break;
                    case OldNotificationSetting.RemindAfter30Minutes:
                        // Actions are disabled locally before the request, matching entries built
                        // from the reminder queue. The values 30 and 120 match the 30 minutes and
                        // 2 hours named by the options.
                        _isEnabledActions = false;
                        await NotificationsService.RemindMe(_innerModel.Id, 30);
                        break;
                    case OldNotificationSetting.RemindAfter2Hours:
                        _isEnabledActions = false;
                        await NotificationsService.RemindMe(_innerModel.Id, 120);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets LabelType for known notification types and appends their suffix to source. In C#,
        /// appending to a null source gives just the suffix. Unknown types change nothing and
        /// return source as given.
        /// </summary>
        private string HandleTagFilterType(string source = null)
        {
            switch (_innerModel.NotificationType)
            {
                case "low_in_stock_alert":
                    LabelType = TagLabelType.LowInStock;
                    source += "NotificationLowInStockAlert";
                    break;
                case "sale_alert":
                    LabelType = TagLabelType.OnSale;
                    source += "NotificationSaleAlert";
                    break;
                case "back_in_stock_alert":
                    LabelType = TagLabelType.BackInStock;
                    source += "NotificationBackInStockAlert";
                    break;
                case "new_store_alert":
                    LabelType = TagLabelType.None;
                    source += "NotificationNewStoreAlert";
                    break;
                default:
                    break;
            }

            return source;
        }
    }
}
