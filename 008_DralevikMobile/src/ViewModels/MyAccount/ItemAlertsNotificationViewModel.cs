/*
 * Sets up the item alerts notification settings page, with back navigation, page name and title,
 * and then applies the given account options.
 */
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Models.ResponseModels.Authorization;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class ItemAlertsNotificationViewModel : NotificationsSettingsViewModel
    {
        public ItemAlertsNotificationViewModel(AccountOptionAttributes options)
        {
            CanGoBack = true;
            PageName = "item_alert";
            Title = AppResources.ItemAlerts;
            UpdateNotificationsOptions(options);
        }
    }
}
