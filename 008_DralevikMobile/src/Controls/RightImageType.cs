/*
 * Image choices for the right side: none, or a right arrow.
 */
namespace Dralevik.Mobile.Controls
{
    public enum RightImageType
    {
        None,
        RightArrow,
    }
}
