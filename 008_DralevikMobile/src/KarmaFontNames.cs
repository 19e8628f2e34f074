namespace Dralevik.Mobile
{
    /// <summary>
    /// Keys of the brand font entries of Styles/KarmaFonts.xaml; each value equals its own
    /// identifier.
    /// </summary>
    public static class KarmaFontNames
    {
        public const string KarmaLightFontName = nameof(KarmaLightFontName);
        public const string KarmaSemiBoldFontName = nameof(KarmaSemiBoldFontName);
        public const string KarmaBoldFontName = nameof(KarmaBoldFontName);
    }
}
