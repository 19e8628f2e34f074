namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// The resolution group of the shared effects: a RoutingEffect's id is this group, a dot and
    /// the effect's name, and the platform exports its effects under the same group.
    /// </summary>
    public static class CrossPlatformEffects
    {
        public const string ResolutionGroupName = "Dralevik.Mobile.Effects";
    }
}
