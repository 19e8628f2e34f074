/*
 * Switches the app between a Karma and a Dralevik look by pointing theme-neutral "Dynamic…"
 * resource keys at brand-specific entries. SetKarmaMode and SetDralevikMode record the theme in
 * CurrentTheme, then copy values into Application.Current.Resources under each Dynamic key, and
 * every write is also passed to ApplicationStylesHelper.Instance.Set. Most keys get their source
 * by swapping the Dynamic prefix for the theme name. Karma mode also maps some keys explicitly,
 * either to differently named entries or to literal values. GetResource reads a key back, trying
 * ApplicationStylesHelper first and the application dictionary second, and reports misses to
 * AnalyticsService instead of throwing.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Styles;
using Xamarin.Forms;

namespace Dralevik.Mobile.Helpers
{
    /// <summary>
    /// Holds only static members and constants, so it is used through the type name and never needs
    /// an instance; all state lives in CurrentTheme, the application resource dictionary and
    /// ApplicationStylesHelper.Instance.
    /// </summary>
    public class ResourcesHelper
    {
        /// <summary>
        /// SetDynamicResourceByName swaps this prefix for the theme name, so "DynamicRedColor"
        /// becomes "KarmaRedColor" or "DralevikRedColor". Each such key needs a matching brand
        /// entry in the resource dictionary, or the switch throws.
        /// </summary>
        private const string DYNAMIC_PREFIX = "Dynamic";

        /// <summary>
        /// Set only by SetDralevikMode and SetKarmaMode, each before any name-derived lookup,
        /// because SetDynamicResourceByName reads it to build every source key.
        /// </summary>
        public static ThemeMode CurrentTheme { get; private set; }

        /// <summary>
        /// Each key's value is its own identifier through nameof, e.g. DynamicRedColor holds
        /// "DynamicRedColor", which is what lets the prefix swap turn it into a real dictionary
        /// key. These two visibility flags are written as bools only by SetKarmaMode.
        /// </summary>
        public const string DynamicKarmaIsVisibleValue = nameof(DynamicKarmaIsVisibleValue);
        public const string DynamicIsDralevikVisibleValue = nameof(DynamicIsDralevikVisibleValue);

        /// <summary>
        /// Keys in this group take one of two paths: some are mapped explicitly in Karma mode only,
        /// while others, such as the launch background, placeholder, separator, pink, red, yellow,
        /// search background and progress colors, go through the name-derived switch in both
        /// themes.
        /// </summary>
        public const string DynamicPrimaryTextColor = nameof(DynamicPrimaryTextColor);
        public const string DynamicLaunchBackgroundColor = nameof(DynamicLaunchBackgroundColor);
        public const string DynamicSecondaryTextColor = nameof(DynamicSecondaryTextColor);
        public const string DynamicPlaceholderTextColor = nameof(DynamicPlaceholderTextColor);
        public const string DynamicMainBlueColor = nameof(DynamicMainBlueColor);
        public const string DynamicDefaultDotColor = nameof(DynamicDefaultDotColor);
        public const string DynamicSeeAllTextColor = nameof(DynamicSeeAllTextColor);
        public const string DynamicDefaultCategoryColor = nameof(DynamicDefaultCategoryColor);
        public const string DynamicLightBlueColor = nameof(DynamicLightBlueColor);
        public const string DynamicInactiveWithAlphaColor = nameof(DynamicInactiveWithAlphaColor);
        public const string DynamicAutocompleteDefaultLetterColor = nameof(DynamicAutocompleteDefaultLetterColor);
        public const string DynamicAutocompleteSelectedLetterBackgroundColor = nameof(DynamicAutocompleteSelectedLetterBackgroundColor);
        public const string DynamicSortButtonInactiveColor = nameof(DynamicSortButtonInactiveColor);
        public const string DynamicAddFavoriteBadgeBackgroundColor = nameof(DynamicAddFavoriteBadgeBackgroundColor);
        public const string DynamicAddFavoriteBadgeTextColor = nameof(DynamicAddFavoriteBadgeTextColor);
        public const string DynamicSubviewBackgroundColor = nameof(DynamicSubviewBackgroundColor);
        public const string DynamicCircleCheckboxInactiveColor = nameof(DynamicCircleCheckboxInactiveColor);
        public const string DynamicSeparatorColor = nameof(DynamicSeparatorColor);
        public const string DynamicPinkColor = nameof(DynamicPinkColor);
        public const string DynamicRedColor = nameof(DynamicRedColor);
        public const string DynamicYellowColor = nameof(DynamicYellowColor);
        public const string DynamicSearchBackgroundColor = nameof(DynamicSearchBackgroundColor);
        public const string DynamicCookiesTextColor = nameof(DynamicCookiesTextColor);
        public const string DynamicProgressStartColor = nameof(DynamicProgressStartColor);
        public const string DynamicProgressEndColor = nameof(DynamicProgressEndColor);

        /// <summary>
        /// The font keys are written only by the explicit calls in SetKarmaMode;
        /// SetModeByCurrentTheme has no font entries, so no call in this class sets them for
        /// Dralevik.
        /// </summary>
        public const string DynamicLightFontName = nameof(DynamicLightFontName);
        public const string DynamicRegularFontName = nameof(DynamicRegularFontName);
        public const string DynamicSemiBoldFontName = nameof(DynamicSemiBoldFontName);
        public const string DynamicBoldFontName = nameof(DynamicBoldFontName);
        public const string DynamicExtraBoldFontName = nameof(DynamicExtraBoldFontName);

        /// <summary>
        /// Image name keys are mixed: a few are set both explicitly in Karma mode and by name in
        /// SetModeByCurrentTheme, some only explicitly, and the rest only by name.
        /// </summary>
        public const string DynamicAngleRightBlueImageName = nameof(DynamicAngleRightBlueImageName);
        public const string DynamicCompletedImageName = nameof(DynamicCompletedImageName);
        public const string DynamicSearchImageName = nameof(DynamicSearchImageName);
        public const string DynamicFilterArrowImageName = nameof(DynamicFilterArrowImageName);
        public const string DynamicBackArrowImageName = nameof(DynamicBackArrowImageName);
        public const string DynamicEditImageName = nameof(DynamicEditImageName);
        public const string DynamicRemoveImageName = nameof(DynamicRemoveImageName);
        public const string DynamicInfoBlueImageName = nameof(DynamicInfoBlueImageName);
        public const string DynamicInfoImageName = nameof(DynamicInfoImageName);
        public const string DynamicQuestionMinusImageName = nameof(DynamicQuestionMinusImageName);
        public const string DynamicQuestionAddImageName = nameof(DynamicQuestionAddImageName);
        public const string DynamicGoShoppingImageName = nameof(DynamicGoShoppingImageName);
        public const string DynamicRackUpCashImageName = nameof(DynamicRackUpCashImageName);
        public const string DynamicGetPaidDirectlyImageName = nameof(DynamicGetPaidDirectlyImageName);
        public const string DynamicArrowDownImageName = nameof(DynamicArrowDownImageName);
        public const string DynamicCheckmarkImageName = nameof(DynamicCheckmarkImageName);
        public const string DynamicShareImageName = nameof(DynamicShareImageName);
        public const string DynamicEditListImageName = nameof(DynamicEditListImageName);
        public const string DynamicRemoveListImageName = nameof(DynamicRemoveListImageName);
        public const string DynamicResetFilterImageName = nameof(DynamicResetFilterImageName);
        public const string DynamicTrashImageName = nameof(DynamicTrashImageName);
        public const string DynamicAddFavoriteStoreImageName = nameof(DynamicAddFavoriteStoreImageName);
        public const string DynamicDropDownArrowImageName = nameof(DynamicDropDownArrowImageName);

        /// <summary>
        /// These keys are set only through SetModeByCurrentTheme, so each needs both a Karma and a
        /// Dralevik entry in the dictionary.
        /// </summary>
        public const string DynamicMailImageName = nameof(DynamicMailImageName);
        public const string DynamicMailSelectedImageName = nameof(DynamicMailSelectedImageName);
        public const string DynamicSmartphoneImageName = nameof(DynamicSmartphoneImageName);
        public const string DynamicSmartphoneSelectedImageName = nameof(DynamicSmartphoneSelectedImageName);
        public const string DynamicExpandArrowImageName = nameof(DynamicExpandArrowImageName);
        public const string DynamicCollapseArrowImageName = nameof(DynamicCollapseArrowImageName);
        public const string DynamicListImageName = nameof(DynamicListImageName);
        public const string DynamicListActiveImageName = nameof(DynamicListActiveImageName);
        public const string DynamicBrandsImageName = nameof(DynamicBrandsImageName);
        public const string DynamicBrandsActiveImageName = nameof(DynamicBrandsActiveImageName);
        public const string DynamicMyRetailersImageName = nameof(DynamicMyRetailersImageName);
        public const string DynamicMyRetailersActiveImageName = nameof(DynamicMyRetailersActiveImageName);
        public const string DynamicActiveHomeImageName = nameof(DynamicActiveHomeImageName);
        public const string DynamicInactiveHomeImageName = nameof(DynamicInactiveHomeImageName);
        public const string DynamicActiveMyItemsImageName = nameof(DynamicActiveMyItemsImageName);
        public const string DynamicInactiveMyItemsImageName = nameof(DynamicInactiveMyItemsImageName);
        public const string DynamicActiveNotificationsImageName = nameof(DynamicActiveNotificationsImageName);
        public const string DynamicInactiveNotificationsImageName = nameof(DynamicInactiveNotificationsImageName);
        public const string DynamicActiveCouponsImageName = nameof(DynamicActiveCouponsImageName);
        public const string DynamicInactiveCouponsImageName = nameof(DynamicInactiveCouponsImageName);
        public const string DynamicActiveStoresImageName = nameof(DynamicActiveStoresImageName);
        public const string DynamicInactiveStoresImageName = nameof(DynamicInactiveStoresImageName);
        public const string DynamicActiveProfileImageName = nameof(DynamicActiveProfileImageName);
        public const string DynamicInactiveProfileImageName = nameof(DynamicInactiveProfileImageName);
        public const string DynamicInactiveWalletImageName = nameof(DynamicInactiveWalletImageName);
        public const string DynamicNotificationEmptyStateImageName = nameof(DynamicNotificationEmptyStateImageName);
        public const string DynamicClearAllBlueImageName = nameof(DynamicClearAllBlueImageName);
        public const string DynamicClearNotificationImageName = nameof(DynamicClearNotificationImageName);
        public const string DynamicAlarmImageName = nameof(DynamicAlarmImageName);
        public const string DynamicMoreGrayImageName = nameof(DynamicMoreGrayImageName);
        public const string DynamicGetStartedPopupIconImageName = nameof(DynamicGetStartedPopupIconImageName);
        public const string DynamicPendingImageName= nameof(DynamicPendingImageName);
        public const string DynamicCancelledImageName = nameof(DynamicCancelledImageName);
        public const string DynamicRetailerPromotionsActiveImageName = nameof(DynamicRetailerPromotionsActiveImageName);
        public const string DynamicRetailerPromotionsInactiveImageName = nameof(DynamicRetailerPromotionsInactiveImageName);
        public const string DynamicPersonalizedNotificationsActiveImageName = nameof(DynamicPersonalizedNotificationsActiveImageName);
        public const string DynamicPersonalizedNotificationsInactiveImageName = nameof(DynamicPersonalizedNotificationsInactiveImageName);
        public const string DynamicRemoveTagImageName = nameof(DynamicRemoveTagImageName);
        public const string DynamicUnmuteTagImageName = nameof(DynamicUnmuteTagImageName);
        public const string DynamicMuteTagImageName = nameof(DynamicMuteTagImageName);
        public const string DynamicFulfilledTagSelectedImageName = nameof(DynamicFulfilledTagSelectedImageName);
        public const string DynamicFulfilledTagImageName = nameof(DynamicFulfilledTagImageName);
        public const string DynamicShareTagImageName = nameof(DynamicShareTagImageName);
        public const string DynamicAddToListImageName = nameof(DynamicAddToListImageName);
        public const string DynamicHeartSelectedImageName = nameof(DynamicHeartSelectedImageName);
        public const string DynamicHeartImageName = nameof(DynamicHeartImageName);
        public const string DynamicPriceEvolutionImageName = nameof(DynamicPriceEvolutionImageName);
        public const string DynamicReviewsTagImageName = nameof(DynamicReviewsTagImageName);
        public const string DynamicSimilarTagImageName = nameof(DynamicSimilarTagImageName);
        public const string DynamicMaleImageName = nameof(DynamicMaleImageName);
        public const string DynamicMaleSelectedImageName = nameof(DynamicMaleSelectedImageName);
        public const string DynamicFemaleImageName = nameof(DynamicFemaleImageName);
        public const string DynamicFemaleSelectedImageName = nameof(DynamicFemaleSelectedImageName);
        public const string DynamicCheckBoxOnImageName = nameof(DynamicCheckBoxOnImageName);
        public const string DynamicCheckBoxOffImageName = nameof(DynamicCheckBoxOffImageName);
        public const string DynamicDralevikLogoImageName = nameof(DynamicDralevikLogoImageName);
        public const string DynamicGradientLogoImageName = nameof(DynamicGradientLogoImageName);
        public const string DynamicRefreshImageName = nameof(DynamicRefreshImageName);
        public const string DynamicCancelLoadingImageName = nameof(DynamicCancelLoadingImageName);
        public const string DynamicExtensionButtonImageName = nameof(DynamicExtensionButtonImageName);
        public const string DynamicAngleLeftBlueImageName = nameof(DynamicAngleLeftBlueImageName);
        public const string DynamicAngleLeftGreyImageName = nameof(DynamicAngleLeftGreyImageName);

        /// <summary>
        /// Returns the first usable value it finds, or the caller's defaultValue when none is
        /// found; failures are tracked through AnalyticsService, and none of them reaches the
        /// caller as an exception.
        /// </summary>
        public static T GetResource<T>(string resourceKey, T defaultValue = default)
        {
            // Any exception from either lookup is caught below, logged with the key, and leaves
            // defaultValue as passed in.
            try
            {
                // The styles helper is tried before the application dictionary, so a value stored
                // there wins over the dictionary entry for the same key.
                var dynamicValue = ApplicationStylesHelper.Instance.Get<T>(resourceKey);
                // A default result counts as not found, so the dictionary fallback also applies
                // to value types.
                if (!EqualityComparer<T>.Default.Equals(dynamicValue, default(T)))
                {
                    // A non-default value from the helper is returned without touching
                    // Application.Current at all.
                    defaultValue = dynamicValue;
                }
                else
                {
                    // When the application or its dictionary is missing, the miss is logged and
                    // the caller's default is returned, rather than a NullReferenceException being
                    // raised here.
                    if (Xamarin.Forms.Application.Current == null)
                    {
                        AnalyticsService.TrackException($"The Current application is `null` while trying to get resources by key: {resourceKey}");
                    }
                    else if (Xamarin.Forms.Application.Current.Resources == null)
                    {
                        AnalyticsService.TrackException($"The Application.Resources is `null` while trying to get resources by key: {resourceKey}");
                    }
                    else
                    {
                        // The bool result is ignored; on a missing key value comes back null,
                        // which then fails the type test below and is logged.
                        Xamarin.Forms.Application.Current.Resources.TryGetValue(resourceKey, out var value);

                        // The pattern test also rejects a value of the wrong type, e.g.
                        // GetResource<Color> on a key whose entry holds a string falls through to
                        // the log and returns the default.
                        if (value is T result)
                        {
                            defaultValue = result;
                        }
                        else
                        {
                            AnalyticsService.TrackException($"Failed to get resource with key: {resourceKey}");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message carries the key in brackets so a logged failure can be traced to the
                // resource that was asked for.
                AnalyticsService.TrackException($"{e.Message}\nResource key is: [{resourceKey}]");
            }

            // When the helper returns default(T) and the dictionary lookup also fails, this is
            // still the caller's own value.
            return defaultValue;
        }

        /// <summary>
        /// Takes a source key, not a value: a call with two strings binds here rather than to the
        /// generic overload, because C# prefers the non-generic method when both fit equally well.
        /// </summary>
        public static void SetDynamicResource(string targetResourceName, string sourceResourceName)
        {
            // Assumes Application.Current and its Resources exist; unlike GetResource there is no
            // guard, so it must run after the application's dictionary is in place.
            if (!Xamarin.Forms.Application.Current.Resources.TryGetValue(sourceResourceName, out var sourceResourceValue))
            {
                // Throwing stops the whole mode switch. Keys written earlier in SetKarmaMode or
                // SetModeByCurrentTheme keep their new values, and CurrentTheme has already been
                // changed.
                throw new InvalidOperationException($"key {sourceResourceName} not found in the resource dictionary");
            }
            else
            {
                // The indexer adds the target key or overwrites it, so repeated mode switches
                // simply replace the previous theme's value.
                Xamarin.Forms.Application.Current.Resources[targetResourceName] = sourceResourceValue;
            }

            // Runs only after the dictionary write succeeded. It is passed the source key name,
            // whereas the generic overload passes the value itself.
            ApplicationStylesHelper.Instance.Set(targetResourceName, sourceResourceName);
        }

        /// <summary>
        /// Writes a literal value, such as a bool or a Color, under the target key, with no lookup,
        /// so no source entry has to exist.
        /// </summary>
        public static void SetDynamicResource<T>(string targetResourceName, T value)
        {
            // Overwrites any existing entry, including one copied from a source key in an earlier
            // mode switch.
            Xamarin.Forms.Application.Current.Resources[targetResourceName] = value;
            // Called after the dictionary write, with the same value, so both stores receive this
            // key.
            ApplicationStylesHelper.Instance.Set(targetResourceName, value);
        }

        /// <summary>
        /// Dralevik relies only on the name-derived keys. Explicit mappings set earlier by
        /// SetKarmaMode are not reset here except where SetModeByCurrentTheme overwrites the same
        /// key.
        /// </summary>
        public static void SetDralevikMode()
        {
            // Must be set before SetModeByCurrentTheme runs, since every name-derived source key
            // is built from this value.
            CurrentTheme = ThemeMode.Dralevik;

            // Only the name-derived keys are switched; the visibility flags, fonts and explicit
            // image mappings keep whatever an earlier SetKarmaMode wrote.
            SetModeByCurrentTheme();
        }

        public static void SetKarmaMode()
        {
            // Set first so that the closing SetModeByCurrentTheme call builds Karma* source names.
            CurrentTheme = ThemeMode.Karma;

            // The bool arguments bind to the generic overload, so true and false are stored as
            // values, not looked up as keys.
            SetDynamicResource(DynamicKarmaIsVisibleValue, true);
            SetDynamicResource(DynamicIsDralevikVisibleValue, false);

            // Each two-string call here copies an existing dictionary entry and throws if that
            // entry is missing.
            SetDynamicResource(DynamicPrimaryTextColor, "KarmaPrimaryTextColor");
            SetDynamicResource(DynamicSecondaryTextColor, "KarmaSecondaryTextColor");
            SetDynamicResource(DynamicMainBlueColor, "KarmaMainBlueColor");
            SetDynamicResource(DynamicDefaultDotColor, "KarmaDefaultDotColor");
            // Several keys reuse an entry whose name differs from their own:
            // DynamicSeeAllTextColor takes KarmaPrimaryTextColor, and
            // DynamicInactiveWithAlphaColor takes KarmaSearchPlaceholderColor. The prefix swap
            // could not produce these names.
            SetDynamicResource(DynamicSeeAllTextColor, "KarmaPrimaryTextColor");
            SetDynamicResource(DynamicDefaultCategoryColor, "KarmaDefaultCategoryColor");
            SetDynamicResource(DynamicLightBlueColor, "KarmaLightBlueColor");
            SetDynamicResource(DynamicInactiveWithAlphaColor, "KarmaSearchPlaceholderColor");
            SetDynamicResource(DynamicAutocompleteDefaultLetterColor, "KarmaPrimaryTextColor");
            SetDynamicResource(DynamicAutocompleteSelectedLetterBackgroundColor, "KarmaAutocompleteSelectedLetterBackgroundColor");
            SetDynamicResource(DynamicSortButtonInactiveColor, "KarmaSortButtonInactiveColor");
            // A Color argument binds to the generic overload, so white is stored directly and no
            // Karma entry is needed for this key.
            SetDynamicResource(DynamicAddFavoriteBadgeBackgroundColor, Color.White);
            SetDynamicResource(DynamicAddFavoriteBadgeTextColor, "KarmaMainBlueColor");
            SetDynamicResource(DynamicSubviewBackgroundColor, "KarmaLightBlueColor");
            SetDynamicResource(DynamicCircleCheckboxInactiveColor, "KarmaAutocompleteSeparatorColor");
            SetDynamicResource(DynamicCookiesTextColor, "KarmaSecondaryTextColor");
            SetDynamicResource(DynamicLightFontName, "KarmaLightFontName");
            SetDynamicResource(DynamicRegularFontName, "KarmaRegularFontName");
            SetDynamicResource(DynamicSemiBoldFontName, "KarmaSemiBoldFontName");
            SetDynamicResource(DynamicBoldFontName, "KarmaBoldFontName");
            SetDynamicResource(DynamicExtraBoldFontName, "KarmaExtraBoldFontName");
            // These five image keys are also listed in SetModeByCurrentTheme. With CurrentTheme
            // set to Karma, the swap there gives the same source, e.g.
            // DynamicAngleRightBlueImageName again maps to KarmaAngleRightBlueImageName, so the
            // second write stores the same value.
            SetDynamicResource(DynamicAngleRightBlueImageName, "KarmaAngleRightBlueImageName");
            SetDynamicResource(DynamicCompletedImageName, "KarmaCompletedImageName");
            SetDynamicResource(DynamicSearchImageName, "KarmaSearchImageName");
            SetDynamicResource(DynamicFilterArrowImageName, "KarmaFilterArrowImageName");
            SetDynamicResource(DynamicBackArrowImageName, "KarmaBackArrowImageName");
            SetDynamicResource(DynamicEditImageName, "KarmaEditImageName");
            SetDynamicResource(DynamicRemoveImageName, "KarmaRemoveImageName");
            SetDynamicResource(DynamicInfoBlueImageName, "KarmaInfoBlueImageName");
            SetDynamicResource(DynamicInfoImageName, "KarmaInfoImageName");
            SetDynamicResource(DynamicQuestionMinusImageName, "KarmaQuestionMinusImageName");
            SetDynamicResource(DynamicQuestionAddImageName, "KarmaQuestionAddImageName");
            SetDynamicResource(DynamicGoShoppingImageName, "KarmaGoShoppingImageName");
            SetDynamicResource(DynamicRackUpCashImageName, "KarmaRackUpCashImageName");
            SetDynamicResource(DynamicGetPaidDirectlyImageName, "KarmaGetPaidDirectlyImageName");
            // The drop-down key is pointed at KarmaArrowDownImageName, the same source that
            // DynamicArrowDownImageName gets by name in SetModeByCurrentTheme.
            SetDynamicResource(DynamicDropDownArrowImageName, "KarmaArrowDownImageName");
            SetDynamicResource(DynamicActiveHomeImageName, "KarmaActiveHomeImageName");
            SetDynamicResource(DynamicInactiveHomeImageName, "KarmaInactiveHomeImageName");
            SetDynamicResource(DynamicActiveMyItemsImageName, "KarmaActiveMyItemsImageName");
            SetDynamicResource(DynamicInactiveMyItemsImageName, "KarmaInactiveMyItemsImageName");
            SetDynamicResource(DynamicActiveNotificationsImageName, "KarmaActiveNotificationsImageName");
            SetDynamicResource(DynamicInactiveNotificationsImageName, "KarmaInactiveNotificationsImageName");
            SetDynamicResource(DynamicActiveCouponsImageName, "KarmaActiveCouponsImageName");
            SetDynamicResource(DynamicInactiveCouponsImageName, "KarmaInactiveCouponsImageName");
            SetDynamicResource(DynamicActiveStoresImageName, "KarmaActiveStoresImageName");
            SetDynamicResource(DynamicInactiveStoresImageName, "KarmaInactiveStoresImageName");
            SetDynamicResource(DynamicActiveProfileImageName, "KarmaActiveProfileImageName");
            SetDynamicResource(DynamicInactiveProfileImageName, "KarmaInactiveProfileImageName");
            SetDynamicResource(DynamicInactiveWalletImageName, "KarmaInactiveWalletImageName");
            // Despite the plain name, this string is still looked up as a dictionary key by the
            // non-generic overload, so an entry with exactly this name must exist.
            SetDynamicResource(DynamicGetStartedPopupIconImageName, "GetStartedPopupIconV3");
            // The explicit type argument forces the generic overload, so this string becomes the
            // stored value itself. Without it the non-generic overload would treat the string as a
            // key and throw unless a matching entry existed.
            SetDynamicResource<string>(DynamicDralevikLogoImageName, "karma_horizontal_logo");

            // Runs last, after CurrentTheme is Karma, so every key in the shared list resolves to
            // its Karma* counterpart.
            SetModeByCurrentTheme();
        }

        /// <summary>
        /// Every key listed here must have both a Karma* and a Dralevik* counterpart in the
        /// resource dictionary.
        /// </summary>
        private static void SetModeByCurrentTheme()
        {
            // Calls run in order and stop at the first key whose themed counterpart is missing;
            // keys above that point have already been switched.
            SetDynamicResourceByName(DynamicLaunchBackgroundColor);
            SetDynamicResourceByName(DynamicPlaceholderTextColor);
            SetDynamicResourceByName(DynamicSeparatorColor);
            SetDynamicResourceByName(DynamicPinkColor);
            SetDynamicResourceByName(DynamicRedColor);
            SetDynamicResourceByName(DynamicYellowColor);
            SetDynamicResourceByName(DynamicSearchBackgroundColor);
            SetDynamicResourceByName(DynamicProgressStartColor);
            SetDynamicResourceByName(DynamicProgressEndColor);

            SetDynamicResourceByName(DynamicListImageName);
            SetDynamicResourceByName(DynamicListActiveImageName);
            SetDynamicResourceByName(DynamicBrandsImageName);
            SetDynamicResourceByName(DynamicBrandsActiveImageName);
            SetDynamicResourceByName(DynamicMyRetailersImageName);
            SetDynamicResourceByName(DynamicMyRetailersActiveImageName);
            SetDynamicResourceByName(DynamicRemoveTagImageName);
            SetDynamicResourceByName(DynamicUnmuteTagImageName);
            SetDynamicResourceByName(DynamicMuteTagImageName);
            SetDynamicResourceByName(DynamicFulfilledTagSelectedImageName);
            SetDynamicResourceByName(DynamicFulfilledTagImageName);
            SetDynamicResourceByName(DynamicShareTagImageName);
            SetDynamicResourceByName(DynamicAddToListImageName);
            SetDynamicResourceByName(DynamicHeartSelectedImageName);
            SetDynamicResourceByName(DynamicHeartImageName);
            SetDynamicResourceByName(DynamicPriceEvolutionImageName);
            SetDynamicResourceByName(DynamicReviewsTagImageName);
            SetDynamicResourceByName(DynamicSimilarTagImageName);
            // These five keys repeat the explicit Karma mappings. They are kept here so Dralevik
            // mode also switches them, e.g. DynamicSearchImageName becomes
            // DralevikSearchImageName.
            SetDynamicResourceByName(DynamicAngleRightBlueImageName);
            SetDynamicResourceByName(DynamicCompletedImageName);
            SetDynamicResourceByName(DynamicSearchImageName);
            SetDynamicResourceByName(DynamicFilterArrowImageName);
            SetDynamicResourceByName(DynamicBackArrowImageName);
            // Under Dralevik this key becomes DralevikArrowDownImageName, while
            // DynamicDropDownArrowImageName, which is not in this list, keeps whatever Karma mode
            // last gave it.
            SetDynamicResourceByName(DynamicArrowDownImageName);
            SetDynamicResourceByName(DynamicCheckmarkImageName);
            SetDynamicResourceByName(DynamicShareImageName);
            SetDynamicResourceByName(DynamicEditListImageName);
            SetDynamicResourceByName(DynamicRemoveListImageName);
            SetDynamicResourceByName(DynamicResetFilterImageName);
            SetDynamicResourceByName(DynamicTrashImageName);
            SetDynamicResourceByName(DynamicNotificationEmptyStateImageName);
            SetDynamicResourceByName(DynamicClearAllBlueImageName);
            SetDynamicResourceByName(DynamicClearNotificationImageName);
            SetDynamicResourceByName(DynamicAlarmImageName);
            SetDynamicResourceByName(DynamicMoreGrayImageName);
            SetDynamicResourceByName(DynamicAddFavoriteStoreImageName);
            SetDynamicResourceByName(DynamicPendingImageName);
            SetDynamicResourceByName(DynamicCancelledImageName);
            SetDynamicResourceByName(DynamicRetailerPromotionsActiveImageName);
            SetDynamicResourceByName(DynamicRetailerPromotionsInactiveImageName);
            SetDynamicResourceByName(DynamicPersonalizedNotificationsActiveImageName);
            SetDynamicResourceByName(DynamicPersonalizedNotificationsInactiveImageName);

            SetDynamicResourceByName(DynamicMailImageName);
            SetDynamicResourceByName(DynamicMailSelectedImageName);
            SetDynamicResourceByName(DynamicSmartphoneImageName);
            SetDynamicResourceByName(DynamicSmartphoneSelectedImageName);
            SetDynamicResourceByName(DynamicExpandArrowImageName);
            SetDynamicResourceByName(DynamicCollapseArrowImageName);
            SetDynamicResourceByName(DynamicMaleImageName);
            SetDynamicResourceByName(DynamicMaleSelectedImageName);
            SetDynamicResourceByName(DynamicFemaleImageName);
            SetDynamicResourceByName(DynamicFemaleSelectedImageName);
            SetDynamicResourceByName(DynamicCheckBoxOnImageName);
            SetDynamicResourceByName(DynamicCheckBoxOffImageName);
            SetDynamicResourceByName(DynamicRefreshImageName);
            SetDynamicResourceByName(DynamicCancelLoadingImageName);
            SetDynamicResourceByName(DynamicExtensionButtonImageName);
            SetDynamicResourceByName(DynamicAngleLeftBlueImageName);
            SetDynamicResourceByName(DynamicAngleLeftGreyImageName);

            // The gradient logo follows the name rule in both themes, unlike
            // DynamicDralevikLogoImageName, which only Karma mode writes, as a literal.
            SetDynamicResourceByName(DynamicGradientLogoImageName);
        }

        /// <summary>
        /// Builds the source key from the target key and the current theme, then delegates to the
        /// two-string SetDynamicResource, including its throw on a missing entry.
        /// </summary>
        private static void SetDynamicResourceByName(string targetResourceName)
        {
            // string.Replace swaps every ordinal, case-sensitive occurrence of "Dynamic", and
            // ThemeMode.ToString gives the member name, e.g. DynamicRedColor becomes KarmaRedColor
            // or DralevikRedColor. Despite its name, the variable holds the name for whichever
            // theme is current.
            var karmaResourceName = targetResourceName.Replace(DYNAMIC_PREFIX, CurrentTheme.ToString());
            SetDynamicResource(targetResourceName, karmaResourceName);
        }
    }
}
