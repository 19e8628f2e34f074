/*
 * Because each value comes from nameof, it changes with its identifier. For example, renaming
 * DynamicPrimaryTextColor changes the key string to the new name, so every XAML or code lookup of
 * the old string must be updated too.
 */
namespace Dralevik.Mobile
{
    /// <summary>
    /// Pairs of resource keys a view copies locally: the "Dynamic*" key it binds to and the brand
    /// entry whose value it takes. Each value equals its own identifier.
    /// </summary>
    public static class LocalConstants
    {
        /// <summary>
        /// Image names come first, then colors, then fonts; each Dynamic key sits directly above
        /// the Karma key it is paired with.
        /// </summary>
        public const string DynamicCheckmarkImageName = nameof(DynamicCheckmarkImageName);
        public const string KarmaCheckmarkImageName = nameof(KarmaCheckmarkImageName);
        public const string DynamicListActiveImageName = nameof(DynamicListActiveImageName);
        public const string KarmaListActiveImageName = nameof(KarmaListActiveImageName);

        public const string DynamicPrimaryTextColor = nameof(DynamicPrimaryTextColor);
        public const string KarmaPrimaryTextColor = nameof(KarmaPrimaryTextColor);
        public const string DynamicSecondaryTextColor = nameof(DynamicSecondaryTextColor);
        public const string KarmaSecondaryTextColor = nameof(KarmaSecondaryTextColor);
        public const string DynamicMainBlueColor = nameof(DynamicMainBlueColor);
        public const string KarmaMainBlueColor = nameof(KarmaMainBlueColor);
        public const string DynamicLightBlueColor = nameof(DynamicLightBlueColor);
        public const string KarmaLightBlueColor = nameof(KarmaLightBlueColor);

        /// <summary>
        /// KarmaSemiBoldFontName and KarmaLightFontName produce the same strings as the like-named
        /// constants in KarmaFontNames, so both classes refer to the same resource entries.
        /// </summary>
        public const string DynamicSemiBoldFontName = nameof(DynamicSemiBoldFontName);
        public const string KarmaSemiBoldFontName = nameof(KarmaSemiBoldFontName);
        public const string DynamicLightFontName = nameof(DynamicLightFontName);
        public const string KarmaLightFontName = nameof(KarmaLightFontName);
        public const string DynamicExtraBoldFontName = nameof(DynamicExtraBoldFontName);
        public const string KarmaExtraBoldFontName = nameof(KarmaExtraBoldFontName);
    }
}
