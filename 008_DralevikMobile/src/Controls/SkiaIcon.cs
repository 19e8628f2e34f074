/*
 * Paints an SVG onto a SkiaSharp canvas view. The image is either downloaded from an absolute http
 * or https URL or read from a manifest resource of this assembly. Every paint reloads the source,
 * scales it to fit centered, optionally clips rounded corners and tints it. Each bindable property
 * invalidates the canvas, so a change takes effect on the next paint.
 */
using System;
using System.IO;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Services;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class SkiaIcon : ContentView
    {
        /// <summary>
        /// Color.Default means no tint; any other color recolors every drawn pixel.
        /// </summary>
        public static readonly BindableProperty SVGColorProperty =
            BindableProperty.Create(nameof(SVGColor), typeof(Color), typeof(SkiaIcon), Color.Default, BindingMode.OneWay,
                propertyChanged: RedrawCanvas);

        public Color SVGColor
        {
            get => (Color)GetValue(SVGColorProperty);
            set => SetValue(SVGColorProperty, value);
        }

        /// <summary>
        /// Either an http or https URL, or the manifest resource name in the assembly that defines
        /// SkiaIcon.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(SkiaIcon), default(string), BindingMode.OneWay,
                propertyChanged: RedrawCanvas);

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Measured in SVG view-box units, because the clip is applied after the fit transform.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(SkiaIcon), default(double), BindingMode.OneWay,
                propertyChanged: RedrawCanvas);

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        private readonly SKCanvasView _canvasView = new SKCanvasView();

        public SkiaIcon()
        {
            BackgroundColor = Color.Transparent;
            Content = _canvasView;
            _canvasView.PaintSurface += CanvasViewOnPaintSurface;
        }

        void CanvasViewOnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            // Cleared first, so an empty or failing source leaves a blank surface rather than the
            // previous image.
            canvas.Clear();

            if (string.IsNullOrEmpty(Source))
            {
                Logger.LogInfo($"{nameof(SkiaIcon)} source is empty!");
                return;
            }

            bool isUrl;
            // Relative names and non-http schemes, such as file URIs, fall through to the resource
            // branch.
            isUrl = Uri.TryCreate(Source, UriKind.Absolute, out Uri uriResult)
                    && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);

            if (isUrl)
            {
                // The download runs inside the paint handler on each repaint; failures are only
                // logged and leave the canvas clear.
                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    byte[] imageBytes = null;
                    try
                    {
                        imageBytes = wc.DownloadData(new Uri(Source));
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError($"{nameof(SkiaIcon)}: {ex.Message}");
                    }
                    finally
                    {
                        // Drawing happens only when the download returned bytes.
                        if(imageBytes != null)
                        {
                            using (MemoryStream memory = new MemoryStream(imageBytes))
                            {
                                DrawPicture(canvas, e.Info, memory);
                            }
                        }
                    }
                }
            }
            else
            {
                using (var stream = GetType().Assembly.GetManifestResourceStream(Source))
                {
                    // A null stream means no manifest resource has that exact name.
                    if (stream == null)
                    {
                        Logger.LogError($"{nameof(SkiaIcon)}: resource {Source} not found");
                        return;
                    }
                    DrawPicture(canvas, e.Info, stream);
                }
            }
        }

        void DrawPicture(SKCanvas canvas, SKImageInfo info, Stream stream)
        {
            var svg = new SKSvg();
            try
            {
                // Only XML parse errors are caught and reported to analytics; other exceptions
                // from Load propagate.
                svg.Load(stream);
            }
            catch (System.Xml.XmlException)
            {
                AnalyticsService.TrackException($"Invalid SVG format from source {Source}", "DrawPicture");
                return;
            }

            var bounds = svg.ViewBox;
            var xRatio = info.Width / bounds.Width;
            var yRatio = info.Height / bounds.Height;

            // Example: a 100x50 surface and a 24x24 view box give ratios 4.17 and 2.08, so 2.08 is
            // used and the whole image fits.
            var ratio = Math.Min(xRatio, yRatio);

            canvas.Translate(info.Width / 2f, info.Height / 2f);
            canvas.Scale(ratio);
            // The view box center is moved to the surface center, scaled about that point.
            canvas.Translate(-bounds.MidX, -bounds.MidY);

            var radius = (float)CornerRadius;
            if (radius > 0)
            {
                // The clip spans (0,0) to the view-box size in SVG units, with anti-aliased edges.
                canvas.ClipRoundRect(new SKRoundRect(new SKRect(0, 0, bounds.Width, bounds.Height), radius, radius), SKClipOperation.Intersect, true);
            }

            if (SVGColor != Color.Default)
            {
                // SrcIn keeps each pixel's alpha but replaces its color, drawing the shape as a
                // silhouette in SVGColor.
                using (SKPaint paint = new SKPaint { ColorFilter = SKColorFilter.CreateBlendMode(SVGColor.ToSKColor(), SKBlendMode.SrcIn) })
                {
                    canvas.DrawPicture(svg.Picture, paint);
                }
            }
            else
                canvas.DrawPicture(svg.Picture);
        }

        private static void RedrawCanvas(BindableObject bindable, object oldValue, object newValue)
        {
            // Only requests a repaint; loading and drawing happen in the PaintSurface handler.
            if (bindable is SkiaIcon control) control._canvasView.InvalidateSurface();
        }
    }
}
