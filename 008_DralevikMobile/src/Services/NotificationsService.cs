/*
 * Sits between callers and NotificationAPIService, unwrapping response data or success flags for
 * notification calls. It holds one flag, _useSlowConnectionPopup, which is passed to both the
 * paged request and the date-sorted request. The flag starts true and becomes false once a
 * GetNotificationsAsync call has returned. After that, later paged and date-sorted loads no longer
 * ask for the slow-connection popup.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Services.API;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services
{
    public class NotificationsService : INotificationsService
    {
        private readonly NotificationAPIService _notificationAPIService;

        private bool _useSlowConnectionPopup;

        public NotificationsService(NotificationAPIService notificationAPIService)
        {
            _notificationAPIService = notificationAPIService;
            _useSlowConnectionPopup = true;
        }

        public async Task<BaseResponseModel<UnseenCountResponseModel>> GetUnseenNotifications()
        {
            var response = await _notificationAPIService.GetUnseenNotificationsCount();

            // A null response gives null rather than throwing.
            return response?.Data;
        }

        public async Task<bool> MarkNotificationsAsSeen()
        {
            var response = await _notificationAPIService.MarkNotificationsAsSeen();

            return response.Success;
        }

        public async Task<List<RetailerNotificationResponseModel>> GetNotificationsAsync(
            bool checkSuccessStatus,
            int perGroup,
            int page,
            int perPage)
        {
            var response =
                await _notificationAPIService.GetNotificationsAsync(
                    perGroup,
                    page,
                    perPage,
                    checkSuccessStatus,
                    _useSlowConnectionPopup);

            // The flag is cleared only after the await, so a call that throws leaves it true for
            // the next attempt.
            _useSlowConnectionPopup = false;
            // Returns null if either wrapper level is null.
            return response?.Data?.Data;
        }

        public async Task<bool> RemoveNotificationAsync(int notificationId)
        {
            var response = await _notificationAPIService.RemoveNotificationAsync(notificationId);

            return response.Success;
        }

        public async Task<bool> RemoveAllNotificationsAsync()
        {
            var response = await _notificationAPIService.RemoveAllNotificationsAsync();

            return response.Success;
        }

        public async Task<bool> RemindMe(int id, int minutes)
        {
            var response = await _notificationAPIService.RemindMe(id, minutes);

            return response.Success;
        }

        public async Task<List<NotificationModel>> GetNotificationsSortByDateAsync(bool checkSuccessStatus)
        {
            // This call reads the flag but never clears it.
            var response =
                await _notificationAPIService.GetNotificationsSortByDateAsync(checkSuccessStatus, _useSlowConnectionPopup);

            return response?.Data?.Data;
        }
    }
}
