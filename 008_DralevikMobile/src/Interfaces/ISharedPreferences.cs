/*
 * Key-value settings contract made only of get/set properties: auth and social identity, store
 * review counters, popup and tooltip timestamps, payment and address data, and cached server
 * lists.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels.Authorization;

namespace Dralevik.Mobile.Interfaces
{
    public interface ISharedPreferences
    {
        /// <summary>
        /// Auth identity: tokens, social provider and id, user id and email.
        /// </summary>
        string AuthToken { get; set; }

        string UidToken { get; set; }

        SocialAuthType SocialAuthType { get; set; }

        string SocialAuthUserId { get; set; }

        int UserId { get; set; }

        string UserEmail { get; set; }

        string DeviceToken { get; set; }

        Gender NotLoggedInUserSelectedGender { get; set; }

        int GuestCountOfSavedTags { get; set; }

        /// <summary>
        /// Store review state: the last display date, the last trigger and two counters, one for
        /// notifications and one for tags.
        /// </summary>
        DateTime StoreReviewDisplayDate { get; set; }
        
        StoreReviewTrigger StoreReviewTrigger { get; set; }

        int StoreReviewNotificationCount { get; set; }

        int StoreReviewTagCount { get; set; }

        /// <summary>
        /// Timestamps recording when popups, tooltips and push prompts were last shown or closed.
        /// </summary>
        DateTime AdvertisementPopupDisplayDateTime { get; set; }
        
        string AppVersion { get; set; }
        
        DateTime LastSavingDateFromInAppBrowser { get; set; }

        DateTime LastShowedToolTipForInAppBrowser { get; set; }

        DateTime LastBlackFridayPopupClosedDate { get; set; }
        
        DateTime LastNewYearPopupClosedDate { get; set; }
        
        DateTime LastRegularPushPopupClosedDate { get; set; }
        
        /// <summary>
        /// A raw string holding the first chunk of a tags response, unlike the typed caches below.
        /// </summary>
        string FirstChunkOfTagsResponse { get; set; }

        string CountryCodeForLocalRetailers { get; set; }
        
        bool OnboardingWalkthroughFinished { get; set; }
        
        UserProfileModel UserProfile { get; set; }
        
        DateTime LastShowedPNForExternalCashbackSave { get; set; }

        /// <summary>
        /// Payment and shipping data: presence flags, default ids as long, and the full card and
        /// address lists.
        /// </summary>
        bool HasCreditCard { get; set; }
        
        bool HasAddress { get; set; }
        
        long DefaultAddressId { get; set; }
        
        long DefaultCardId { get; set; }
        
        List<Models.RequestModels.CardModel> Cards { get; set; }

        List<AddressModel> Addresses { get; set; }
        
        bool IsListTooltipShowed { get; set; }

        bool IsItemsMultiselectTooltipShowed { get; set; }

        /// <summary>
        /// Caches by content type; retailers are grouped in a dictionary keyed by RetailerGroup,
        /// while the others are flat lists.
        /// </summary>
        Dictionary<RetailerGroup, List<RetailerResponseModel>> GroupedRetailersCache { get; set; }
        
        List<NewSalesResponseModel> SalesCache { get; set; }

        List<ExtendedTagResponseModel> FavoriteTagsCache { get; set; }

        List<ExtendedTagResponseModel> LastSavedTagsCache { get; set; }
        
        List<RetailerResponseModel> TormeTorRetailersCache { get; set; }
        
        List<RetailerResponseModel> RecentlyVisitedCache { get; set; }
        
        List<RetailerCategoryResponseModel> RetailerCategoriesCache { get; set; }
        
        List<RetailerGroupResponseModel> RetailerGroupsCache { get; set; }
        
        /// <summary>
        /// TormeTor supported stores are held as a single model, not a list.
        /// </summary>
        TormeTorSupportedStoresModel TormeTorSupportedStores { get; set; }
    }
}
