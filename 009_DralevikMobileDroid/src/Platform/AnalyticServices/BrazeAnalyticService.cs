/*
 * Pushes a user profile, a push token and custom events to the Braze (Appboy) SDK, fetching the
 * SDK instance for the application context on each call. SetupUser first switches the current user
 * to the numeric id, then fills in email, names, gender, birth date and country for that user.
 * Events without arguments are logged by name only; otherwise every argument becomes a string
 * property.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Com.Appboy;
using Com.Appboy.Enums;
using Com.Braze.Models.Outgoing;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.AnalyticServices;
using Gender = Dralevik.Mobile.Enums.Gender;

namespace Dralevik.Mobile.Droid.Platform.AnalyticServices
{
    public class BrazeAnalyticService : Java.Lang.Object, IBrazeAnalyticService
    {
        public void SetupUser(int id, string email, string firstName, string lastName, Gender gender, DateTime? birthdate, string countryCode)
        {
            var appBoy = GetInstance();
            appBoy.ChangeUser(id.ToString());

            appBoy.CurrentUser.SetEmail(email);
            appBoy.CurrentUser.SetFirstName(firstName);
            appBoy.CurrentUser.SetLastName(lastName);

            // Gender.NotDefined leaves the Braze gender unset, and every value other than Male maps to
            // Female.
            if (gender != Gender.NotDefined)
            {
                appBoy.CurrentUser.SetGender(
                    gender == Gender.Male
                        ? Com.Appboy.Enums.Gender.Male
                        : Com.Appboy.Enums.Gender.Female);
            }

            if (birthdate.HasValue)
            {
                // Month.Values() runs from January to December, so .NET months 1 to 12 become
                // indexes 0 to 11. For example, 15 March 1990 gives index 2, which is March, and
                // is passed on with year 1990 and day 15.
                var monthParsed = (Month)Month.Values().GetValue((int)birthdate.Value.Month - 1);
                appBoy.CurrentUser.SetDateOfBirth(birthdate.Value.Year, monthParsed, birthdate.Value.Day);
            }

            // Called on every SetupUser, unlike gender and birth date, so it runs even when
            // countryCode is null.
            appBoy.CurrentUser.SetCountry(countryCode);
        }

        public void SetupDeviceToken(string token)
        {
            GetInstance().RegisterAppboyPushMessages(token);
        }

        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            var appBoy = GetInstance();

            if (arguments == null)
            {
                appBoy.LogCustomEvent(eventName);
                return;
            }

            // Each dictionary entry becomes one string property, keeping its key.
            var attributes = new BrazeProperties();
            foreach (var key in arguments.Keys)
            {
                attributes.AddProperty(key, arguments[key]);
            }

            appBoy.LogCustomEvent(eventName, attributes);
        }

        /// <summary>
        /// Not cached; the SDK lookup runs on every call.
        /// </summary>
        Com.Appboy.Appboy GetInstance()
        {
            return Com.Appboy.Appboy.GetInstance(Application.Context);
        }
    }
}
