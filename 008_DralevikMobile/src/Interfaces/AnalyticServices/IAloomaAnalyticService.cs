/*
 * Analytics contract that identifies a user by id and email, clears that identity and logs named
 * events.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Interfaces.AnalyticServices
{
    public interface IAloomaAnalyticService
    {
        void SetupUser(int id, string email);
        
        void ClearUser();
        
        void LogEvent(string eventName, IDictionary<string, string> arguments = null);
    }
}
