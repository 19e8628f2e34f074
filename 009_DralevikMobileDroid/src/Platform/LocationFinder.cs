/*
 * Gives positions for Forms elements. GetCoordinates converts the native view's on-screen pixel
 * location into density-independent units. GetExtensionCoordinates computes the top-left corner
 * from the element's layout bounds and truncates it to whole units.
 */
using System.Drawing;
using Android.Util;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Pages.Native.TormeTor;

namespace Dralevik.Mobile.Droid.Platform
{
    public class LocationFinder : ILocationFinder
    {
        public IVisualElementRenderer ElementRenderer { get; set; }

        public PointF GetCoordinates(VisualElement element)
        {
            var renderer = element.GetRenderer();

            if (renderer != null)
            {
                var view = renderer.View;
                if (view != null)
                {
                    var location = new int[2];
                    // A scale of 3 is assumed when the density cannot be read. For example, a view
                    // at pixel (300, 600) on a density-3 screen maps to (100, 200).
                    float scale = view.Context?.Resources?.DisplayMetrics?.Density ?? 3f;
                    view.GetLocationOnScreen(location);
                    return new PointF((location[0]) / scale, (location[1]) / scale);
                }
            }

            return PointF.Empty;
        }

        public PointF GetExtensionCoordinates(VisualElement element)
        {
            return new PointF(
                (int)(element.Bounds.Center.X - element.Bounds.Width / 2),
                (float)(int)(element.Bounds.Center.Y - element.Bounds.Height / 2));
        }

    }
}
