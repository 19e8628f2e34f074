// Stand-in for SkiaSharp.Views.Forms: with no platform renderer, the view paints on a raster SKSurface of
// its size in device pixels (size times Device.Info.ScalingFactor). InvalidateSurface, and each new size,
// raise PaintSurface at once; a view with no size yet is painted when it gets one.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            double scale = Device.Info.ScalingFactor;
            int width = (int)Math.Ceiling(Width * scale);
            int height = (int)Math.Ceiling(Height * scale);
            if (width <= 0 || height <= 0)
            {
                return;
            }

            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (SKSurface surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
