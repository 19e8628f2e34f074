/*
 * Notification contract: retailer notifications paged by group size, page and page size, an unseen
 * count, marking as seen, single and full removal, reminders and a date-sorted list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Notifications;

namespace Dralevik.Mobile.Interfaces
{
    public interface INotificationsService
    {
        Task<List<RetailerNotificationResponseModel>> GetNotificationsAsync(bool checkSuccessStatus, int perGroup, int page, int perPage);

        Task<BaseResponseModel<UnseenCountResponseModel>> GetUnseenNotifications();

        Task<bool> MarkNotificationsAsSeen();

        Task<bool> RemoveNotificationAsync(int notificationId);

        Task<bool> RemoveAllNotificationsAsync();

        /// <summary>
        /// RemindMe takes a notification id and a delay in minutes.
        /// </summary>
        Task<bool> RemindMe(int id, int minutes);

        Task<List<NotificationModel>> GetNotificationsSortByDateAsync(bool checkSuccessStatus);
    }
}
