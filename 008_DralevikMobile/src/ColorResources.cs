namespace Dralevik.Mobile
{
    /// <summary>
    /// Keys of the brand colour entries in the application resources; each value equals its own
    /// identifier.
    /// </summary>
    public static class ColorResources
    {
        public const string KarmaPrimaryTextColor = nameof(KarmaPrimaryTextColor);
        public const string KarmaSecondaryTextColor = nameof(KarmaSecondaryTextColor);
        public const string KarmaSeparatorColor = nameof(KarmaSeparatorColor);
        public const string KarmaMainBlueColor = nameof(KarmaMainBlueColor);
    }
}
