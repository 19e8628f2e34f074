/*
 * Shows the unseen-notification count as a tab badge and clears the device's app badge when the
 * app resumes. UpdateNotificationsCount fetches the unseen count, stores it in NotificationsCount,
 * then calls UpdateTabNotificationsCount, which turns that stored count into the bound badge text
 * and visibility. Subclasses supply the tab type and can set NotificationsCount themselves before
 * calling UpdateTabNotificationsCount.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Tabs {
    public abstract class BaseNotificationsViewModel : ScrollableTabViewModel, IAppResumeHandler {
        // Counts above this show as "99+" on the tab badge.
        private const int MAX_BADGE_COUNT = 99;

        /// <summary>
        /// Resolved from the container on every access rather than cached in a field.
        /// </summary>
        protected INotificationsService NotificationsService => DependencyService.Container
                                                                                 .Resolve<INotificationsService>();

        protected IDevicePushNotificationManager DevicePushNotificationManager
            => DependencyService.Container.Resolve<IDevicePushNotificationManager>();

        private bool _notificationCountTextIsVisible;
        private string _notificationCountText;

        // Properties
        protected int NotificationsCount { get; set; }


        public string NotificationCountText {
            get => _notificationCountText;
            set => SetField(ref _notificationCountText, value);
        }

        public bool NotificationCountTextIsVisible {
            get => _notificationCountTextIsVisible;
            set => SetField(ref _notificationCountTextIsVisible, value);
        }

        public bool CanBeInvoked => true;

        // Constructors
        public BaseNotificationsViewModel(TabType type) : base(type) { }

        // Methods
        public async Task<bool> UpdateNotificationsCount() {
            // A null response, null data or failed call leaves NotificationsCount at its previous
            // value, so the badge keeps showing the last known count.
            var notifications = await NotificationsService.GetUnseenNotifications();
            if (notifications?.Data != null && notifications.IsSuccess) {
                NotificationsCount = notifications.Data.UnseenCount;
            }

            UpdateTabNotificationsCount();

            // The result is true whether or not the fetch succeeded.
            return true;
        }

        protected void UpdateTabNotificationsCount() {
            // A count of zero or below hides the badge but leaves the old text in place. The
            // formatting helper receives 99 as the cap for larger counts.
            if (NotificationsCount > 0) {
                NotificationCountText = BadgeHelper.GetFormattedBadgeCountString(NotificationsCount, MAX_BADGE_COUNT);
                NotificationCountTextIsVisible = true;
            } else {
                NotificationCountTextIsVisible = false;
            }
        }

        public Task OnResumeAsync() {
            //clear the badge count if the user enters the app
            DeviceExtensions.InvokeOnMainThreadIfRequired(DevicePushNotificationManager.ClearAppBadgeCount);
            return Task.CompletedTask;
        }
    }
}
