/*
 * Notification settings page for promotions and activity, titled and named for analytics, with its
 * options filled from the account option attributes given at creation.
 */
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class PromotionsActivityNotificationViewModel : NotificationsSettingsViewModel
    {
        public PromotionsActivityNotificationViewModel( AccountOptionAttributes options )
        {
            CanGoBack = true;
            PageName = "promotion_activity";
            Title = AppResources.PromotionsAndActivity;
            UpdateNotificationsOptions(options);
        }
    }
}
