/*
 * Gradient axis and direction, each either vertical or horizontal, running start-to-end or
 * reversed.
 */
namespace Dralevik.Mobile.Controls
{
    public enum GradientDirection
    {
        VerticalStartToEnd,
        VerticalEndToStart,
        HorizontalStartToEnd,
        HorizontalEndToStart
    }
}
