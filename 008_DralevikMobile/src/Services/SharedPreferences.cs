/*
 * Persists session data, user flags and cached server responses as key/value pairs in one named
 * settings group through the Plugin.Settings CrossSettings API. Strings, numbers, booleans and
 * dates are stored directly. Enums are stored as their int value and cast back, and object graphs
 * are stored as Newtonsoft.Json text. Cards and Addresses additionally pass their JSON through
 * EncryptHelper, keyed by UserId.ToString() as it stands at the moment of each read or write. Each
 * getter falls back to a fixed default when its key is absent.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModels.Authorization;

namespace Dralevik.Mobile.Services
{
    public class SharedPreferences : ISharedPreferences
    {
        /// <summary>
        /// Passed with every read and write; a different group name would point all properties at a
        /// different store, where previously saved values are not found.
        /// </summary>
        const string SETTINGS_NAME = "group.com.dralevik.dralevikApp";
        /// <summary>
        /// These strings are the persisted identity of each value: renaming a constant is harmless,
        /// but changing its text leaves data stored under the old key unreachable.
        /// </summary>
        private const string AUTH_TOKEN_KEY = "AuthToken";
        private const string UID_KEY = "UidToken";
        private const string USER_ID_KEY = "UserId";
        private const string NOT_LOGGED_IN_USER_PAGE_INDEX_KEY = "NotLoggedInUserPageIndex";
        private const string GUEST_COUNT_OF_SAVED_TAGS_KEY = "GuestCountOfSavedTags";
        private const string STORE_REVIEW_DISPLAY_DATE_KEY = "StoreReviewDisplayDate";
        private const string STORE_REVIEW_TRIGGER_KEY = "LastStoreReviewTrigger";
        private const string STORE_REVIEW_NOTIFICATION_COUNT_KEY = "StoreReviewNotificationCount";
        private const string STORE_REVIEW_TAG_COUNT_KEY = "StoreReviewTagCount";
        private const string ADVERTISEMENT_POPUP_DISPLAY_DATE_TIME_KEY = "AdvertisementPopupDisplayDateTime";
        /// <summary>
        /// Evaluated on every access, so each property uses whatever CrossSettings.Current returns
        /// at that moment.
        /// </summary>
        private ISettings Instance => CrossSettings.Current;

        public string AuthToken
        {
            // Reads null when no token has been stored.
            get => Instance.GetValueOrDefault(AUTH_TOKEN_KEY, null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(AUTH_TOKEN_KEY, value, SETTINGS_NAME);
        }

        public string UidToken
        {
            get => Instance.GetValueOrDefault(UID_KEY, null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(UID_KEY, value, SETTINGS_NAME);
        }

        public SocialAuthType SocialAuthType
        {
            // The enum is stored as an int. A missing key yields 0, which is cast to whichever
            // SocialAuthType member has value 0, or to an unnamed value if none does.
            get => (SocialAuthType)Instance.GetValueOrDefault("SocialAuthType", 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("SocialAuthType", (int)value, SETTINGS_NAME);
        }

        public string SocialAuthUserId
        {
            get => Instance.GetValueOrDefault("SocialAuthUserId", null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("SocialAuthUserId", value, SETTINGS_NAME);
        }

        public int UserId
        {
            // Reads -1 when unset. Cards and Addresses use this value as a string for their
            // EncryptHelper key, so with no user stored they use "-1".
            get => Instance.GetValueOrDefault(USER_ID_KEY, -1, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(USER_ID_KEY, value, SETTINGS_NAME);
        }

        public string UserEmail
        {
            get => Instance.GetValueOrDefault("UserEmail", null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("UserEmail", value, SETTINGS_NAME);
        }

        public string DeviceToken
        {
            get => Instance.GetValueOrDefault("DeviceToken", null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("DeviceToken", value, SETTINGS_NAME);
        }

        public Gender NotLoggedInUserSelectedGender
        {
            // Stored under NOT_LOGGED_IN_USER_PAGE_INDEX_KEY, whose text differs from this
            // property's name; existing values are only found under that same key.
            get => (Gender)Instance.GetValueOrDefault(NOT_LOGGED_IN_USER_PAGE_INDEX_KEY, 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(NOT_LOGGED_IN_USER_PAGE_INDEX_KEY, (int)value, SETTINGS_NAME);
        }

        public int GuestCountOfSavedTags
        {
            // Reads 0 until first written.
            get => Instance.GetValueOrDefault(GUEST_COUNT_OF_SAVED_TAGS_KEY, 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(GUEST_COUNT_OF_SAVED_TAGS_KEY, value, SETTINGS_NAME);
        }

        public DateTime StoreReviewDisplayDate
        {
            // An unset date reads as default(DateTime), which equals DateTime.MinValue.
            get => Instance.GetValueOrDefault(STORE_REVIEW_DISPLAY_DATE_KEY, default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(STORE_REVIEW_DISPLAY_DATE_KEY, value, SETTINGS_NAME);
        }

        public StoreReviewTrigger StoreReviewTrigger
        {
            // Uses the same int round-trip as SocialAuthType, so a missing key gives the member
            // with value 0.
            get => (StoreReviewTrigger)Instance.GetValueOrDefault(STORE_REVIEW_TRIGGER_KEY, 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(STORE_REVIEW_TRIGGER_KEY, (int)value, SETTINGS_NAME);
        }

        public int StoreReviewNotificationCount
        {
            get => Instance.GetValueOrDefault(STORE_REVIEW_NOTIFICATION_COUNT_KEY, 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(STORE_REVIEW_NOTIFICATION_COUNT_KEY, value, SETTINGS_NAME);
        }

        public int StoreReviewTagCount
        {
            get => Instance.GetValueOrDefault(STORE_REVIEW_TAG_COUNT_KEY, 0, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(STORE_REVIEW_TAG_COUNT_KEY, value, SETTINGS_NAME);
        }

        public DateTime AdvertisementPopupDisplayDateTime
        {
            get => Instance.GetValueOrDefault(ADVERTISEMENT_POPUP_DISPLAY_DATE_TIME_KEY, default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue(ADVERTISEMENT_POPUP_DISPLAY_DATE_TIME_KEY, value, SETTINGS_NAME);
        }

        public string AppVersion
        {
            get => Instance.GetValueOrDefault("AppVersion", null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("AppVersion", value, SETTINGS_NAME);
        }

        /// <summary>
        /// [Obsolete] only makes the compiler warn at each use; the key is still read and written
        /// as before.
        /// </summary>
        [Obsolete]
        public DateTime LastSavingDateFromInAppBrowser
        {
            get => Instance.GetValueOrDefault("LastSavingDateFromInAppBrowser", default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastSavingDateFromInAppBrowser", value, SETTINGS_NAME);
        }

        [Obsolete]
        public DateTime LastShowedToolTipForInAppBrowser
        {
            get => Instance.GetValueOrDefault("LastShowedToolTipForInAppBrowser", default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastShowedToolTipForInAppBrowser", value, SETTINGS_NAME);
        }

        public DateTime LastBlackFridayPopupClosedDate
        {
            get => Instance.GetValueOrDefault("LastBlackFridayPopupClosedDate", default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastBlackFridayPopupClosedDate", value, SETTINGS_NAME);
        }

        public DateTime LastNewYearPopupClosedDate
        {
            get => Instance.GetValueOrDefault("LastNewYearPopupClosedDate", default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastNewYearPopupClosedDate", value, SETTINGS_NAME);
        }

        public DateTime LastRegularPushPopupClosedDate
        {
            // DateTime.MinValue here is the same value that the other date properties get from
            // default(DateTime).
            get => Instance.GetValueOrDefault("LastRegularPushPopupClosedDate", DateTime.MinValue, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastRegularPushPopupClosedDate", value, SETTINGS_NAME);
        }

        [Obsolete]
        public string FirstChunkOfTagsResponse
        {
            get => Instance.GetValueOrDefault("FirstChunkOfTagsResponse", null, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("FirstChunkOfTagsResponse", value, SETTINGS_NAME);
        }

        public string CountryCodeForLocalRetailers
        {
            // Reads an empty string rather than null when unset, unlike the other string
            // properties.
            get => Instance.GetValueOrDefault("CountryCodeForLocalRetailers", string.Empty, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("CountryCodeForLocalRetailers", value, SETTINGS_NAME);
        }

        public bool OnboardingWalkthroughFinished
        {
            get => Instance.GetValueOrDefault("OnboardingWalkthroughFinished", false, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("OnboardingWalkthroughFinished", value, SETTINGS_NAME);
        }

        public UserProfileModel UserProfile
        {
            get => GetValueOrDefault<UserProfileModel>("UserProfile");
            // Serialized with Newtonsoft.Json. Assigning null stores the text "null", which the
            // generic reader turns back into null.
            set => Instance.AddOrUpdateValue("UserProfile", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public DateTime LastShowedPNForExternalCashbackSave
        {
            get => Instance.GetValueOrDefault("LastShowedPNForExternalCashbackSave", default(DateTime), SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("LastShowedPNForExternalCashbackSave", value, SETTINGS_NAME);
        }

        public bool HasCreditCard
        {
            get => Instance.GetValueOrDefault("HasCreditCard", false, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("HasCreditCard", value, SETTINGS_NAME);
        }

        public bool HasAddress
        {
            get => Instance.GetValueOrDefault("HasAddress", false, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("HasAddress", value, SETTINGS_NAME);
        }

        public long DefaultAddressId
        {
            // Reads -1L when no default address id has been stored.
            get => Instance.GetValueOrDefault("DefaultAddressId", -1L, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("DefaultAddressId", value, SETTINGS_NAME);
        }

        public long DefaultCardId
        {
            get => Instance.GetValueOrDefault("DefaultCardId", -1L, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("DefaultCardId", value, SETTINGS_NAME);
        }

        public List<CardModel> Cards
        {
            get
            {
                // Missing or empty stored text returns null without calling Decrypt. Otherwise,
                // the text is decrypted with the current UserId string and parsed as a CardModel
                // list.
                var encryptedBytes = Instance.GetValueOrDefault("Cards", string.Empty, SETTINGS_NAME);

                List<CardModel> cards = null;

                if (!string.IsNullOrEmpty(encryptedBytes))
                {
                    var encrypted = EncryptHelper.Decrypt(encryptedBytes, UserId.ToString());

                    // Only JSON parse failures are caught: they are reported through
                    // AnalyticsService.TrackException with the tag "Cards", and null is returned.
                    // An exception from Decrypt is not caught here.
                    try
                    {
                        cards = JsonConvert.DeserializeObject<List<CardModel>>(encrypted);
                    }
                    catch (JsonException jsonException)
                    {
                        AnalyticsService.TrackException(jsonException, "Cards");
                        cards = null;
                    }
                }
                return cards;
            }
            set
            {
                // A null list serializes to the text "null", which is not empty, so it is
                // encrypted and stored like any other value.
                var encrypted = JsonConvert.SerializeObject(value);

                // The key is UserId.ToString() at the time of writing, so UserId needs to be
                // assigned before Cards is written and kept when it is read.
                var str = string.IsNullOrEmpty(encrypted)
                    ? null
                    : EncryptHelper.Encrypt(encrypted,UserId.ToString());

                Instance.AddOrUpdateValue("Cards",str , SETTINGS_NAME);
            }
        }

        public List<AddressModel> Addresses
        {
            get
            {
                var encryptedBytes = Instance.GetValueOrDefault("Addresses", string.Empty, SETTINGS_NAME);

                List<AddressModel> addresses = null;

                // Same scheme as Cards: empty means null, stored text is decrypted with the
                // current UserId string, and a JSON failure is reported under "Addresses" and
                // becomes null.
                if (!string.IsNullOrEmpty(encryptedBytes))
                {
                    var encrypted = EncryptHelper.Decrypt(encryptedBytes, UserId.ToString());
                    try
                    {
                        addresses = JsonConvert.DeserializeObject<List<AddressModel>>(encrypted);
                    }
                    catch (JsonException jsonException)
                    {
                        AnalyticsService.TrackException(jsonException, "Addresses");
                        addresses = null;
                    }
                }
                return addresses;
            }
            set
            {
                // As with Cards, a null list becomes the text "null" and is encrypted with the
                // UserId at the time of writing.
                var encrypted = JsonConvert.SerializeObject(value);

                var str = string.IsNullOrEmpty(encrypted)
                    ? null
                    : EncryptHelper.Encrypt(encrypted,UserId.ToString());

                Instance.AddOrUpdateValue("Addresses", str, SETTINGS_NAME);
            }
        }

        public Dictionary<RetailerGroup, List<RetailerResponseModel>> GroupedRetailersCache
        {
            // The caches below all round-trip through JSON text via the generic reader, which has
            // no catch, so a malformed stored value surfaces as an exception from the getter.
            get => GetValueOrDefault<Dictionary<RetailerGroup, List<RetailerResponseModel>>>("GroupedRetailersCache");
            set => Instance.AddOrUpdateValue("GroupedRetailersCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<Models.ResponseModel.NewSalesResponseModel> SalesCache
        {
            get => GetValueOrDefault<List<Models.ResponseModel.NewSalesResponseModel>>("SalesCache");
            set => Instance.AddOrUpdateValue("SalesCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<Models.ResponseModel.Tags.ExtendedTagResponseModel> FavoriteTagsCache
        {
            get => GetValueOrDefault<List<Models.ResponseModel.Tags.ExtendedTagResponseModel>>("FavoriteTagsCache");
            set => Instance.AddOrUpdateValue("FavoriteTagsCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<Models.ResponseModel.Tags.ExtendedTagResponseModel> LastSavedTagsCache
        {
            get => GetValueOrDefault<List<Models.ResponseModel.Tags.ExtendedTagResponseModel>>("LastSavedTagsCache");
            set => Instance.AddOrUpdateValue("LastSavedTagsCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        [Obsolete]
        public List<RetailerResponseModel> TormeTorRetailersCache
        {
            // Obsolete like the other marked members; storage is unchanged.
            get => GetValueOrDefault<List<RetailerResponseModel>>("TormeTorRetailersCache");
            set => Instance.AddOrUpdateValue("TormeTorRetailersCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<RetailerResponseModel> RecentlyVisitedCache
        {
            get => GetValueOrDefault<List<RetailerResponseModel>>("RecentlyVisitedCache");
            set => Instance.AddOrUpdateValue("RecentlyVisitedCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<RetailerCategoryResponseModel> RetailerCategoriesCache
        {
            get => GetValueOrDefault<List<RetailerCategoryResponseModel>>("RetailerCategoriesCache");
            set => Instance.AddOrUpdateValue("RetailerCategoriesCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public List<RetailerGroupResponseModel> RetailerGroupsCache
        {
            get => GetValueOrDefault<List<RetailerGroupResponseModel>>("RetailerGroupsCache");
            set => Instance.AddOrUpdateValue("RetailerGroupsCache", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public TormeTorSupportedStoresModel TormeTorSupportedStores
        {
            get => GetValueOrDefault<TormeTorSupportedStoresModel>("TormeTorSupportedStores");
            set => Instance.AddOrUpdateValue("TormeTorSupportedStores", JsonConvert.SerializeObject(value), SETTINGS_NAME);
        }

        public bool IsListTooltipShowed
        {
            // Tooltip flags read false until set.
            get => Instance.GetValueOrDefault("IsListTooltipShowed", false, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("IsListTooltipShowed", value, SETTINGS_NAME);
        }

        public bool IsItemsMultiselectTooltipShowed
        {
            get => Instance.GetValueOrDefault("IsItemsMultiselectTooltipShowed", false, SETTINGS_NAME);
            set => Instance.AddOrUpdateValue("IsItemsMultiselectTooltipShowed", value, SETTINGS_NAME);
        }

        /// <summary>
        /// Shared reader for the JSON-backed properties. Missing or empty text returns null;
        /// otherwise the text is deserialized to T, and parse errors propagate to the caller. The
        /// class constraint allows null to be returned for any T.
        /// </summary>
        private T GetValueOrDefault<T>(string key) where T: class
        {
            var value = Instance.GetValueOrDefault(key, string.Empty, SETTINGS_NAME);

            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
