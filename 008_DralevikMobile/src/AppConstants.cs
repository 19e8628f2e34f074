namespace Dralevik.Mobile
{
    /// <summary>
    /// Resource keys shared by the controls; each value equals its own identifier.
    /// </summary>
    public static class AppConstants
    {
        public const string DynamicBackArrowImageName = nameof(DynamicBackArrowImageName);
    }
}
