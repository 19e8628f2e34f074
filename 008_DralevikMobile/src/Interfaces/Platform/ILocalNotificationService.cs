/*
 * Declares category-keyed notifications: attaching action items, scheduling with a serialized
 * payload and a delay that defaults to 1 second, and cancelling.
 */
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface ILocalNotificationService
    {
        void SetupActionItemsForNotification(string categoryId, params NotificationActionItem[] actionItems);

        void ScheduleNotification(string categoryId, string title, string message, string serializedPayload, long scheduleInSeconds = 1);

        void Cancel(string categoryId);
    }
}
