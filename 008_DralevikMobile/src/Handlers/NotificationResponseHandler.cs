/*
 * Turns push-notification payloads, given as JSON strings, into in-app navigation through
 * NotificationRedirectManager. One handler rebuilds a tag view model and, for a logged-in user
 * only, logs a click event and redirects. The other passes a cashback tag save result straight to
 * the manager. Both catch every exception and report it to AnalyticsService, so a bad payload or a
 * failed redirect never faults the returned task.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Handlers
{
    public class NotificationResponseHandler
    {
        public async Task HandleTagAsync(string serializedPayload)
        {
            try
            {
                var tag = JsonConvert.DeserializeObject<ExtendedTagResponseModel>(serializedPayload);
                var model = new TagViewModel(tag);

                var authService = DependencyService.Container.Resolve<IAuthorizationService>();
                var isLoggedIn = await authService.CheckIsUserLoggedInAsync();

                // A user who is not logged in gets neither the analytics event nor the redirect,
                // so the payload is dropped.
                if (isLoggedIn)
                {
                    var param = new System.Collections.Generic.Dictionary<string, string>{ { "click", "push_notification" } };
                    AnalyticsService.Instance.LogAloomaEvent("click", "mobile_app", false, param);

                    var manager = DependencyService.Container.Resolve<NotificationRedirectManager>();
                    
                    await manager.Redirect(model);
                }
            }
            catch (System.Exception exception)
            {
                AnalyticsService.TrackException(exception, nameof(HandleTagAsync));
            }
        }

        public async Task HandleCashbackSavedTagUrlAsync(string serializedPayload)
        {
            try
            {
                // No login check here, unlike HandleTagAsync.
                var payload = JsonConvert.DeserializeObject<TagSaveResult>(serializedPayload);

                var manager = DependencyService.Container.Resolve<NotificationRedirectManager>();

                await manager.RedirectToCashbackTagAsync(payload);
            }
            catch (System.Exception exception)
            {
                AnalyticsService.TrackException(exception, nameof(HandleCashbackSavedTagUrlAsync));
            }
        }
    }
}
