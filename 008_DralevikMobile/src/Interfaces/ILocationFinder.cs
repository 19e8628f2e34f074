/*
 * Returns System.Drawing points for a visual element: its coordinates and its extension
 * coordinates.
 */
using System.Drawing;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces
{
    public interface ILocationFinder
    {
        PointF GetCoordinates(VisualElement visualElement);

        PointF GetExtensionCoordinates(VisualElement visualElement);
    }
}
