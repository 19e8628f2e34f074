/*
 * Presents one saved-item alert in a grouped notification list and handles its long-press menu and
 * swipe deletion. The constructor works out a discount percentage, up to two list tags, and the
 * label and description texts from the wrapped model's tag. Deletion removes the row from the list
 * first through RemoveItemByIdAndGroupName and then shows a toast that offers undo. The server
 * deletion runs from the toast's other callback, and RestoreNotificationItem puts the row back on
 * undo or on failure. The menu can also toggle muting through the tag service or switch to the
 * profile tab.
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
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Essentials;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class NotificationViewModel : BaseNotificationViewModel
    {
        private const int DELAY_TIME = 3000;

        private bool _isMuted;

        private Color _statusBarColor;

        private bool _hasShadow;

        private BaseToastViewModel _toast;

        private TagViewModel _tagViewModel;

        private readonly NotificationModel _innerModel;

        private DralevikTimer _readyForCompleteNotificationAction;

        private string _groupName;

        private string _onSaleText;

        private ICommand _showMenuCommand;

        private ICommand _onSwipeDeleteCommand;

        private bool _isRemovingCancel;

        /// <summary>
        /// Each of these service properties resolves from the container on every access instead of
        /// keeping an instance.
        /// </summary>
        protected IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        private INotificationsService NotificationsService => DependencyService.Container.Resolve<INotificationsService>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();

        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();

        /// <summary>
        /// Commands are created on first read and then reused, so bindings always see the same
        /// instance.
        /// </summary>
        public ICommand ShowMenuCommand => _showMenuCommand ??= new AsyncCommand(OnShowMenuCommandAsync);

        public ICommand SwipeDeleteCommand => _onSwipeDeleteCommand ??= new AsyncCommand(OnSwipeDeleteCommand);

        /// <summary>
        /// Set by the owning list. It receives the notification Id and group name, removes the row,
        /// and returns a RemovedItem that RestoreNotificationItem later takes to put the row back.
        /// Both delegates must be assigned before a delete runs, because Invoke on a null delegate
        /// throws.
        /// </summary>
        public Func<int, string, RemovedItem<NotificationViewModel>> RemoveItemByIdAndGroupName { get; set; }

        public Action<RemovedItem<NotificationViewModel>> RestoreNotificationItem { get; set; }

        public Retailers.CashbackRetailerCommandParameter CashbackDefaultCommandParameter { get; }

        public Retailers.CashbackRetailerCommandParameter CashbackPlusCommandParameter { get; }

        public string LabelTypeText { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// These hide the base members with new and read straight from the wrapped model.
        /// RetailerName falls back to the localized store text when the tag has no retailer name.
        /// </summary>
        public new int Id => _innerModel.Id;

        public new string NotificationTimeText => _innerModel.CreatedAt?.ToRelativeTimeString();

        public new string RetailerName => _innerModel.Tag.RetailerName ?? AppResources.Store;

        public new bool HasMarker => !string.IsNullOrEmpty(_innerModel.NotificationType);

        public double? Stake => _innerModel.Tag.Stake;

        /// <summary>
        /// Lists stays null when the tag has no lists, and the null-conditional Any keeps this
        /// false in that case.
        /// </summary>
        public bool IsListsVisible => Lists?.Any() == true;

        public List<string> Lists { get; }

        public TagViewModel TagViewModel
        {
            get => _tagViewModel;
            set => SetField(ref _tagViewModel, value);
        }

        public NotificationViewModel(NotificationModel parentModel, string groupName)
        {
            // This is the same resource the menu restores after its popup closes.
            _statusBarColor = ResourcesHelper.GetResource<Color>("KarmaGrayBackgroundColor");
            PageName = "notifications";

            // This must be assigned before anything below reads Id or RetailerName, because both
            // go through _innerModel. Tag is dereferenced with no null check, so it is required.
            _innerModel = parentModel;
            _groupName = groupName;
            // This is the starting mute state, and the menu flips it locally after each mute or
            // unmute.
            _isMuted = _innerModel.Tag.ShouldPreventNotifications;

            int originalPriceInt = Convert.ToInt32(parentModel.Tag.Price.OriginalPrice.Integer);
            int currentPriceInt = Convert.ToInt32(parentModel.Tag.Price.CurrentPrice.Integer);
            // The discount is an integer percentage and is truncated. For example, original 80 and
            // current 60 give (20 * 100) / 80 = 25, while original 30 and current 20 give 1000 /
            // 30 = 33. A zero or negative original price leaves 0, so there is no division by
            // zero.
            int discountValue = 0;
            if (originalPriceInt > 0)
            {
                discountValue = ((originalPriceInt - currentPriceInt) * 100 / originalPriceInt);
            }

            if (parentModel.Tag.Lists?.Any() == true)
            {
                Lists = new List<string>();
                // Caps the count at two. With five lists only the first two names are added, each
                // prefixed with "#".
                int lengthList = parentModel.Tag.Lists?.Count >= 2 ? 2 : parentModel.Tag.Lists?.Count ?? 0;
                for (int i = 0; i < lengthList; i++)
                {
                    Lists.Add($"#{parentModel.Tag.Lists[i].Name}");
                }
            }

            // Both cashback parameters share one retailer parameter in the LastSaved group, whose
            // RegionalId is the notification Id.
            var retailerCommandParameter = new Retailers.RetailerCommandParameter(RetailerGroup.LastSaved, new Models.ResponseModel.Retailers.RetailerResponseModel
            {
                RegionalId = Id
            });
            CashbackDefaultCommandParameter = new Retailers.CashbackRetailerCommandParameter(retailerCommandParameter, CashbackType.Default);
            CashbackPlusCommandParameter = new Retailers.CashbackRetailerCommandParameter(retailerCommandParameter, CashbackType.Plus);
            // Runs last because it reads RetailerName and needs the discount computed above.
            HandleTagFilterType(discountValue);
        }

        /// <summary>
        /// The row leaves the list before any server call. The toast gets two callbacks: undo
        /// restores the row and closes the toast, and the other performs the server deletion.
        /// _toast is stored so UndoRemoving can cancel and close it. A popup result of Undo also
        /// restores the row.
        /// </summary>
        private async Task RemoveAsync()
        {
            var removedModel = RemoveItemByIdAndGroupName.Invoke(_innerModel.Id, _groupName);
            var toast = new InformationToastViewModel(InformationToastType.Deleted,
                                                      () => UndoRemoving(removedModel),
                                                      async () => await CompleteRemoving(removedModel))
            {
                ButtonText = AppResources.Undo,
                Title = AppResources.NotificationDeleted
            };

            _toast = toast;
            if (await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(toast) == PopupResult.Undo)
            {
                RestoreNotificationItem.Invoke(removedModel);
            }
        }

        /// <summary>
        /// Only a failed server deletion does anything here: the row is restored and a general
        /// error toast is shown. This keeps the list from dropping an item the server kept.
        /// </summary>
        private async Task CompleteRemoving(RemovedItem<NotificationViewModel> removedModel)
        {
            bool isDeleted = await NotificationsService.RemoveNotificationAsync(_innerModel.Id);
            if (!isDeleted)
            {
                UndoRemoving(removedModel);
                await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(InformationToastType.Error)
                {
                    ButtonText = AppResources.Close,
                    Title = AppResources.GeneralErrorOccurredTitle
                });
            }
        }

        /// <summary>
        /// Cancels and closes the pending delete toast if one exists, then returns the row to its
        /// group.
        /// </summary>
        private void UndoRemoving(RemovedItem<NotificationViewModel> model)
        {
            _toast?.Cancel();
            _toast?.CloseCommand?.Execute(PopupResult.Close);
            RestoreNotificationItem.Invoke(model);
        }

        /// <summary>
        /// Logs the delete click with the notification Id, then runs the same removal flow as the
        /// menu's delete option.
        /// </summary>
        private async Task OnSwipeDeleteCommand()
        {
            var arguments = new Dictionary<string, string>
            {
                { "notification_id", _innerModel.Id.ToString() }
            };
            TrackClickEvent(NotificationSetting.Delete.GetDescription(), "notification_menu", arguments);
            await RemoveAsync();
        }

        /// <summary>
        /// While the menu popup is open, the status bar gets a platform-dependent color, and it is
        /// reset to the gray background resource after the popup closes, whatever the result.
        /// Options are acted on only when the popup returns AutoClose; any other result just
        /// restores the bar.
        /// </summary>
        private async Task OnShowMenuCommandAsync()
        {
            DeviceInfoService.SetStatusBarColor(DeviceExtensions.OnPlatform(() => Color.FromHex("#ABACB0"), () => Color.White), true);
            HapticFeedback.Perform(HapticFeedbackType.LongPress);
            var arguments = new Dictionary<string, string>
            {
                { "notification_id", _innerModel.Id.ToString() }
            };
            TrackClickEvent("long_press", "notification_menu", arguments);
            var notificationSettings = new NotificationMorePopupViewModel(_isMuted)
            {
                ImageUrl = this.TagViewModel.ImageUrl,
                RetailerName = RetailerName,
                Title = Description
            };

            var result = await DialogService.ShowPopup<PopupResult, NotificationMorePopupViewModel>(notificationSettings, true, true);
            DeviceInfoService.SetStatusBarColor(ResourcesHelper.GetResource<Color>("KarmaGrayBackgroundColor"), true);
            if (result == PopupResult.AutoClose)
            {
                // Logs the chosen option with the same notification Id arguments as the long
                // press.
                TrackClickEvent(notificationSettings.SelectedOption.GetDescription(), "notification_menu", arguments);
                switch (notificationSettings.SelectedOption)
                {
                    case NotificationSetting.Delete:
                        await RemoveAsync();
                        break;
                    case NotificationSetting.ViewNotificationSettings:
                        var tabbedHelper = DependencyService.Container.Resolve<TabbedPageHelper>();
                        tabbedHelper.SetSelectedTab(TabType.Profile, ViewModels.Tabs.ProfileNavigationOption.ScrollToNotificationSettings);
                        break;
                    case NotificationSetting.UnMute:
                    case NotificationSetting.Mute:
                        // Mute and UnMute share one case. The local flag is flipped first and sent
                        // to the server for the tag, and the toast text follows the new value.
                        _isMuted = !_isMuted;
                        await TagService.UpdateNotificationsStateAsync(_innerModel.Tag.Id, _isMuted);
                        await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(_isMuted ? InformationToastType.Muted : InformationToastType.Unmuted)
                        {
                            ButtonText = AppResources.Close,
                            Title = _isMuted ? AppResources.ItemMuted : AppResources.ItemUnMuted
                        });
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the label and description texts from the notification type. Sale alerts put the
        /// discount percentage (for example 25) into the title. new_store_alert and unknown types
        /// leave LabelTypeText and Description null.
        /// </summary>
        private void HandleTagFilterType(int? discountValue = null)
        {
            var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
            string source = deviceInfoService.GetPlatformName();
            switch (_innerModel.NotificationType)
            {
                case "low_in_stock_alert":
                    LabelTypeText = AppResources.AlmostGone;
                    Description = string.Format(AppResources.LowInStockNotificationText, RetailerName);
                    source += "NotificationLowInStockAlert";
                    break;
                case "sale_alert":
                    source += "NotificationSaleAlert";
                    LabelTypeText = string.Format(AppResources.SaleAlertTitle, discountValue);
                    Description = string.Format(AppResources.OnSaleNotificationText, RetailerName);
                    break;
                case "back_in_stock_alert":
                    LabelTypeText = AppResources.ItsBack;
                    source += "NotificationBackInStockAlert";
                    Description = string.Format(AppResources.BackInStockNotificationText, RetailerName);
                    break;
                case "new_store_alert":
                    source += "NotificationNewStoreAlert";
                    break;
            }
        }
    }
}
