/*
 * Sends the notification requests: registering a device token for push, reading paged or
 * date-sorted notifications and the unseen count, marking them seen, removing one or all of them,
 * and scheduling a reminder. Each method formats its constant path with its arguments and makes
 * exactly one call on the injected IWebClient, and the class holds no other state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class NotificationAPIService
    {
        private const string PUSH_NOTIFICATIONS_REGISTRATION_PATH = "v2/user/attach_device_token";

        /// <summary>
        /// Placeholders are filled in argument order, so GetNotificationsAsync(3, 1, 20) yields
        /// "v3/my/notifications?per_group=3&amp;page=1&amp;per_page=20".
        /// </summary>
        private const string NOTIFICATIONS_PATH = "v3/my/notifications?per_group={0}&page={1}&per_page={2}";
        private const string REMOVE_NOTIFICATION_PATH = "v3/my/notifications/{0}";
        private const string GET_UNSEEN_NOTIFICATIONS_COUNT = "v3/my/notifications/unseen_count";
        private const string MARK_AS_SEEN = "v3/my/notifications/mark_as_seen";
        /// <summary>
        /// This is the single-notification route without an id, so a DELETE here targets the whole
        /// collection.
        /// </summary>
        private const string REMOVE_ALL_NOTIFICATIONS_PATH = "v3/my/notifications";
        private const string REMIND_ME_NOTIFICATION_PATH = "v3/my/notifications/{0}/remind_in?minutes={1}";
        private const string SORT_BY_DATE_NOTIFICATIONS = "v3/my/notifications/recent";

        private readonly IWebClient _webClient;

        public NotificationAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<object>> RegisterForPushNotificationsAsync(string deviceToken, string appsFlyerUID)
        {
            var requestModel = new Dictionary<string, string> { { "device_token", deviceToken } };
            // The AppsFlyer id is optional. A null or empty value leaves it out of the body, so
            // only device_token is sent.
            if (!string.IsNullOrEmpty(appsFlyerUID))
            {
                requestModel.Add("appsflyer_uid", appsFlyerUID);
            }

            return await _webClient.PutAsync<object, Dictionary<string, string>>(PUSH_NOTIFICATIONS_REGISTRATION_PATH, requestModel, false);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<UnseenCountResponseModel>>> GetUnseenNotificationsCount()
        {
            return await _webClient.GetAsync<BaseResponseModel<UnseenCountResponseModel>>(GET_UNSEEN_NOTIFICATIONS_COUNT, false, false);
        }

        public async Task<DataResponseWrapper<BaseResponseModel>> MarkNotificationsAsSeen()
        {
            // The body is null, and only the PUT to the mark_as_seen route carries the request.
            return await _webClient.PutAsync<BaseResponseModel, object>(MARK_AS_SEEN, null, true);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<List<RetailerNotificationResponseModel>>>> GetNotificationsAsync(int perGroup, int page, int perPage, bool checkSuccessStatus, bool useSlowConnectionPopup)
        {
            return await _webClient.GetAsync<BaseResponseModel<List<RetailerNotificationResponseModel>>>(string.Format(NOTIFICATIONS_PATH, perGroup, page, perPage), checkSuccessStatus, useSlowConnectionPopup);
        }

        public async Task<BaseResponseWrapper> RemoveNotificationAsync(int notificationId)
        {
            return await _webClient.DeleteAsync(string.Format(REMOVE_NOTIFICATION_PATH, notificationId));
        }

        public async Task<BaseResponseWrapper> RemoveAllNotificationsAsync()
        {
            return await _webClient.DeleteAsync(REMOVE_ALL_NOTIFICATIONS_PATH);
        }

        public async Task<BaseResponseWrapper> RemindMe(int notificationId, int minutes)
        {
            // The id and minutes travel in the URL and the body is a bare object. For example,
            // (42, 15) posts to "v3/my/notifications/42/remind_in?minutes=15".
            var requestModel = new object();

            // The DataResponseWrapper<object> result is handed back as its base type
            // BaseResponseWrapper, so callers see only the base type's members.
            return await _webClient.PostAsync<object, object>(string.Format(REMIND_ME_NOTIFICATION_PATH, notificationId, minutes), requestModel, true);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<List<NotificationModel>>>> GetNotificationsSortByDateAsync(bool checkSuccessStatus, bool useSlowConnectionPopup)
        {
            // The constant has no placeholders, so string.Format returns it unchanged.
            return await _webClient.GetAsync<BaseResponseModel<List<NotificationModel>>>(string.Format(SORT_BY_DATE_NOTIFICATIONS), checkSuccessStatus, useSlowConnectionPopup);
        }
    }
}
