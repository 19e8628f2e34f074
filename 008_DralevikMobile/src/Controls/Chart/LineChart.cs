/*
 * Draws a line chart in DrawContent. It reserves margins and room for the bottom labels and the
 * selected value label, maps each entry to a point with GetPoints, then draws the line, points,
 * first and last labels, and selection in that order, so later layers paint over earlier ones. The
 * selection lives in _selectedIndex, which DrawClosestValueLabel sets from a horizontal fraction;
 * a change calls Invalidate so the hosting view repaints. Picking and drawing share the same
 * evenly spaced x positions, so a fraction maps straight to an entry index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Dralevik.Mobile.Controls.Chart
{
    /// <summary>
    /// Line through the entries from left to right, scaled between their lowest and highest value,
    /// with a point on each real value and the labels of the first and last entry underneath. A
    /// chosen entry gets a guide line and its value label.
    /// </summary>
    public class LineChart : Chart
    {
        /// <summary>
        /// Null means nothing is chosen; this class never resets it to null. It can point past the
        /// end after Entries shrinks, which DrawSelection checks.
        /// </summary>
        private int? _selectedIndex;

        public float LineSize { get; set; } = 4;

        public float PointSize { get; set; } = 10;

        public SKColor LineColor { get; set; } = SKColor.Parse("#2277F6");

        public SKColor GuideLineColor { get; set; } = SKColor.Parse("#C7CADB");

        /// <summary>
        /// Picks the entry closest to the fraction of the chart's width (0 is the first entry, 1
        /// the last) and shows its value label.
        /// </summary>
        public void DrawClosestValueLabel(double widthFraction)
        {
            var count = Entries.Count();
            if (count == 0 || double.IsNaN(widthFraction) || double.IsInfinity(widthFraction))
            {
                return;
            }

            var fraction = Math.Max(0d, Math.Min(1d, widthFraction));
            // Example with 5 entries: 0.6 × 4 = 2.4 gives index 2. A fraction of −0.2 is clamped
            // to 0 and gives the first entry. Math.Round rounds halves to even, so 0.625 × 4 = 2.5
            // gives 2.
            var index = (int)Math.Round(fraction * (count - 1));
            // Choosing the index already shown does not repaint.
            if (index != _selectedIndex)
            {
                _selectedIndex = index;
                Invalidate();
            }
        }

        public override void DrawContent(SKCanvas canvas, int width, int height)
        {
            var entries = Entries.ToList();
            if (entries.Count == 0)
            {
                return;
            }

            var labelHeight = LabelTextSize + Margin / 2;
            var valueLabelHeight = LabelTextSize + Margin;
            var chartLeft = Margin;
            var chartRight = width - Margin;
            var chartTop = Margin + valueLabelHeight;
            // Example with width 300, height 200, Margin 20 and LabelTextSize 26: labelHeight is
            // 36 and valueLabelHeight is 46, so the plot spans x 20 to 280 and y 66 to 144.
            var chartBottom = height - Margin - labelHeight;

            var points = GetPoints(entries, chartLeft, chartRight, chartTop, chartBottom);

            DrawLine(canvas, points);
            DrawPoints(canvas, entries, points);
            // The labels' baseline sits one margin above the bottom edge, at 180 in the example
            // above.
            DrawBottomLabels(canvas, entries, points, height - Margin);
            DrawSelection(canvas, entries, points, chartTop, chartBottom, width);
        }

        private SKPoint[] GetPoints(List<ChartEntry> entries, float left, float right, float top, float bottom)
        {
            var min = MinValue;
            var range = MaxValue - min;
            // Four entries across 260 units give a step of about 86.67.
            var step = entries.Count > 1 ? (right - left) / (entries.Count - 1) : 0;

            return entries.Select((entry, i) =>
            {
                // Equal values draw a flat line through the middle of the chart.
                var ratio = range > 0 ? (entry.Value - min) / range : 0.5f;
                var x = entries.Count > 1 ? left + step * i : (left + right) / 2;
                // Canvas y grows downward, so higher values sit closer to top. With min 10, max 30
                // and the layout above, a value of 20 has ratio 0.5 and y = 144 − 0.5 × 78 = 105.
                return new SKPoint(x, bottom - ratio * (bottom - top));
            }).ToArray();
        }

        private void DrawLine(SKCanvas canvas, SKPoint[] points)
        {
            // A single entry draws no line, but DrawPoints still marks it if it is a real value.
            if (points.Length < 2)
            {
                return;
            }

            using (var paint = new SKPaint { Style = SKPaintStyle.Stroke, Color = LineColor, StrokeWidth = LineSize, IsAntialias = true, StrokeCap = SKStrokeCap.Round })
            using (var path = new SKPath())
            {
                path.MoveTo(points[0]);
                for (var i = 1; i < points.Length; i++)
                {
                    path.LineTo(points[i]);
                }

                canvas.DrawPath(path, paint);
            }
        }

        private void DrawPoints(SKCanvas canvas, List<ChartEntry> entries, SKPoint[] points)
        {
            using (var paint = new SKPaint { Style = SKPaintStyle.Fill, Color = LineColor, IsAntialias = true })
            {
                for (var i = 0; i < points.Length; i++)
                {
                    // Filled-in entries still shape the line but get no dot.
                    if (entries[i].IsRealValue)
                    {
                        canvas.DrawCircle(points[i], PointSize / 2, paint);
                    }
                }
            }
        }

        private void DrawBottomLabels(SKCanvas canvas, List<ChartEntry> entries, SKPoint[] points, float baseline)
        {
            using (var paint = new SKPaint { Color = LabelColor, TextSize = LabelTextSize, IsAntialias = true })
            {
                // The first label starts at its point and the last one ends at its point, so both
                // stay inside the chart.
                DrawText(canvas, entries.First().Label, points.First().X, baseline, SKTextAlign.Left, paint);
                // Without this check, a single entry would draw its label twice at the same point.
                if (entries.Count > 1)
                {
                    DrawText(canvas, entries.Last().Label, points.Last().X, baseline, SKTextAlign.Right, paint);
                }
            }
        }

        private void DrawSelection(SKCanvas canvas, List<ChartEntry> entries, SKPoint[] points, float top, float bottom, int width)
        {
            if (!_selectedIndex.HasValue || _selectedIndex.Value >= entries.Count)
            {
                return;
            }

            var index = _selectedIndex.Value;
            var point = points[index];

            using (var guidePaint = new SKPaint { Style = SKPaintStyle.Stroke, Color = GuideLineColor, StrokeWidth = 2, IsAntialias = true })
            using (var pointPaint = new SKPaint { Style = SKPaintStyle.Fill, Color = LineColor, IsAntialias = true })
            using (var textPaint = new SKPaint { Color = LineColor, TextSize = LabelTextSize, IsAntialias = true, FakeBoldText = true })
            {
                canvas.DrawLine(point.X, top, point.X, bottom, guidePaint);
                // The selected point is drawn with PointSize as its radius, twice the size of the
                // regular dots, on top of the guide line.
                canvas.DrawCircle(point, PointSize, pointPaint);

                // With no ValueLabel, the raw value is formatted in the current culture.
                var text = entries[index].ValueLabel ?? entries[index].Value.ToString();
                var textWidth = textPaint.MeasureText(text);
                // The value label is centred over the point but kept inside the chart's margins.
                var x = Math.Max(Margin + textWidth / 2, Math.Min(point.X, width - Margin - textWidth / 2));
                DrawText(canvas, text, x, top - Margin / 2, SKTextAlign.Center, textPaint);
            }
        }

        private static void DrawText(SKCanvas canvas, string text, float x, float y, SKTextAlign align, SKPaint paint)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Sets the alignment on the caller's paint. DrawBottomLabels relies on this to reuse
            // one paint for its left-aligned and right-aligned labels.
            paint.TextAlign = align;
            canvas.DrawText(text, x, y, paint);
        }
    }
}
