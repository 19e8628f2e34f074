/*
 * Analytics contract that identifies the user by email only, tracks screen names and logs named
 * events.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Interfaces.AnalyticServices
{
    public interface IFirebaseAnalyticService
    {
        void SetupUser(string email);

        void TrackScreen(string screenName);

        void LogEvent(string eventName, IDictionary<string, string> arguments = null);
    }
}
