/*
 * Defines None as 0, followed by four animation kinds: Beat, Fade and two shakes.
 */
namespace Dralevik.Mobile.Skeleton.Animations
{
    public enum AnimationTypes
    {
        None = 0,

        Beat,

        Fade,

        VerticalShake,

        HorizontalShake,
    }
}
