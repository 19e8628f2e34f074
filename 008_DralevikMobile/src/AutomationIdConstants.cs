namespace Dralevik.Mobile
{
    /// <summary>
    /// AutomationId values given to views that UI tests look up.
    /// </summary>
    public static class AutomationIdConstants
    {
        public const string TabTitleLabel = nameof(TabTitleLabel);
    }
}
