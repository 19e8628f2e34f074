/*
 * User profile with identity, preferences, currencies, counters, guest flag, wallet and prelaunch
 * plan. PushNotificationsEnabled is a shortcut into AccountOptionAttributes that is left out of
 * JSON. Clone copies the profile and calls Clone on the account options and the wallet.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Wallet;

namespace Dralevik.Mobile.Models.ResponseModels.Authorization
{
    public class UserProfileModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Gender { get; set; }

        public DateTime? Birthday { get; set; }

        public DateTime? CreatedAt { get; set; }

        public AccountOptionAttributes AccountOptionAttributes { get; set; }

        public string PreferredCurrency { get; set; }

        public string CountryCode { get; set; }

        public List<string> AvailableCurrencies { get; set; }

        public int TotalTagsEverCount { get; set; }

        public int CurrentTagsCount { get; set; }
        
        public bool Guest { get; set; }
        
        public WalletModel Wallet { get; set; }

        public bool? AcceptedCookies { get; set; }

        public PrelaunchPlanResponseModel PrelaunchPlan { get; set; }

        /// <summary>
        /// Reads and writes through AccountOptionAttributes with no null check, so the attributes
        /// must be set before this property is used.
        /// </summary>
        [JsonIgnore]
        public bool PushNotificationsEnabled
        {
            get => AccountOptionAttributes.EnableMobilePushNotifications;
            set => AccountOptionAttributes.EnableMobilePushNotifications = value;
        }

        public UserProfileModel Clone()
        {
            // MemberwiseClone copies field values only, so AvailableCurrencies and PrelaunchPlan
            // stay shared with the original.
            var cloneModel = (UserProfileModel)MemberwiseClone();
            // The ?. operators keep null attributes or a null wallet as null in the clone.
            cloneModel.AccountOptionAttributes = AccountOptionAttributes?.Clone();
            cloneModel.Wallet = Wallet?.Clone();

            return cloneModel;
        }
    }
}
