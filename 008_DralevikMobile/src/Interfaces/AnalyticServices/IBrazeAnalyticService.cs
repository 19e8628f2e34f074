/*
 * Analytics contract that identifies a user by a full profile (gender, optional birthdate, country
 * code), sets the device token and logs named events.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Interfaces.AnalyticServices
{
    public interface IBrazeAnalyticService
    {
        void SetupUser(int id, string email, string firstName, string lastName, Gender gender, DateTime? birthdate, string countryCode);

        void SetupDeviceToken(string token);

        void LogEvent(string eventName, IDictionary<string, string> arguments = null);
    }
}
