/*
 * Chart enums: an orientation with a Default option, and a left or right position.
 */
namespace Dralevik.Mobile.Controls.Chart
{
    public enum Orientation
    {
        Default,
        Vertical,
        Horizontal,
    }

    public enum Position
    {
        Left,
        Right
    }
}
