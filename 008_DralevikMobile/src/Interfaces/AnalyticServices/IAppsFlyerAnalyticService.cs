/*
 * Analytics contract keyed by user id only, with a device token setter, generic events and a
 * dedicated registration-completion event.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Interfaces.AnalyticServices
{
    public interface IAppsFlyerAnalyticService
    {
        void SetupUser(int id);

        void SetupDeviceToken(string token);

        void LogEvent(string eventName, IDictionary<string, string> arguments = null);

        void LogCompleteRegistrationEvent(IDictionary<string, string> arguments = null);
    }
}
