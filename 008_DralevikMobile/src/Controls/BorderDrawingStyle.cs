/*
 * Choices for drawing a border, either inside or outside the bounds.
 */
namespace Dralevik.Mobile.Controls
{
    public enum BorderDrawingStyle
    {
        Inside,
        Outside
    }
}
