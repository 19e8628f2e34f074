/*
 * Touch phases a chart tracks, from entering and pressing through to exit or cancellation.
 */
namespace Dralevik.Mobile.Controls.Chart.TouchTracking
{
    public enum TouchActionType
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Exited,
        Cancelled
    }
}
