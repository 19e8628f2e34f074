// Stand-in for Mono.Android's Android.Graphics: colours, rectangles, paths, bitmaps (decoded and
// encoded with SkiaSharp), drawables keeping their colours, strokes and states.
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            A = (byte)((argb >> 24) & 0xFF);
            R = (byte)((argb >> 16) & 0xFF);
            G = (byte)((argb >> 8) & 0xFF);
            B = (byte)(argb & 0xFF);
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            A = (byte)a;
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
        }

        public static Color Transparent => new Color(0);

        public static Color Blue => new Color(0, 0, 255);

        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; }

        public float Top { get; }

        public float Right { get; }

        public float Bottom { get; }
    }

    /// <summary>A path kept as the list of its segments.</summary>
    public class Path : Java.Lang.Object
    {
        /// <summary>
        /// Segments are only recorded as text, with no geometry. IsConvex is true for any non-empty
        /// path, while Android tests the shape itself.
        /// </summary>
        private readonly List<string> _segments = new List<string>();

        public IReadOnlyList<string> Segments => _segments;

        /// <summary>Rounded rectangles and single closed figures of lines and quadratic curves are taken as convex.</summary>
        public bool IsConvex => _segments.Count > 0;

        public void AddRoundRect(RectF rect, float[] radii, Direction dir) => _segments.Add(FormattableString.Invariant($"R {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {string.Join(",", radii)} {dir}"));

        public void MoveTo(float x, float y) => _segments.Add(FormattableString.Invariant($"M {x} {y}"));

        public void LineTo(float x, float y) => _segments.Add(FormattableString.Invariant($"L {x} {y}"));

        public void QuadTo(float x1, float y1, float x2, float y2) => _segments.Add(FormattableString.Invariant($"Q {x1} {y1} {x2} {y2}"));

        public void Close() => _segments.Add("Z");

        public enum Direction
        {
            Cw = 0,
            Ccw = 1,
        }
    }

    public class Outline : Java.Lang.Object
    {
        public Path ConvexPath { get; private set; }

        public void SetConvexPath(Path convexPath) => ConvexPath = convexPath;
    }

    public sealed class Insets : Java.Lang.Object
    {
        private Insets(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }

        public static Insets Of(int left, int top, int right, int bottom) => new Insets(left, top, right, bottom);
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcAtop = 9,
        }
    }

    [Flags]
    public enum PaintFlags
    {
        StrikeThruText = 16,
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap pixels)
        {
            Pixels = pixels;
        }

        internal SKBitmap Pixels { get; private set; }

        /// <summary>
        /// After Recycle, Width and Height throw here because Pixels is null, while Android still
        /// returns the sizes.
        /// </summary>
        public int Width => Pixels.Width;

        public int Height => Pixels.Height;

        public bool IsRecycled => Pixels == null;

        public void Recycle()
        {
            Pixels?.Dispose();
            Pixels = null;
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Pixels))
            using (var data = image.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality))
            {
                if (data == null)
                {
                    return false;
                }

                data.SaveTo(stream);
                return true;
            }
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var scaled = src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None);
            return new Bitmap(scaled);
        }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var pixels = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return pixels == null ? null : new Bitmap(pixels);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            var pixels = SKBitmap.Decode(stream);
            return pixels == null ? null : new Bitmap(pixels);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public virtual int IntrinsicHeight => -1;

        public Color FilterColor { get; private set; }

        public PorterDuff.Mode FilterMode { get; private set; }

        /// <summary>
        /// The filter is only stored and is never applied to any pixels.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            FilterColor = color;
            FilterMode = mode;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }

        public float CornerRadius { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }

    public class StateListDrawable : Drawable
    {
        private readonly List<KeyValuePair<int[], Drawable>> _states = new List<KeyValuePair<int[], Drawable>>();

        public IReadOnlyList<KeyValuePair<int[], Drawable>> States => _states;

        public void AddState(int[] stateSet, Drawable drawable) => _states.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));
    }

    /// <summary>An image resource of the app: its size comes from the file when there is one.</summary>
    public class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        /// <summary>
        /// This is the raw pixel height, while Android scales a resource bitmap's height from its
        /// density to the screen's.
        /// </summary>
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }
}
