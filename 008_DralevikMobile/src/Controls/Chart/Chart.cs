using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Dralevik.Mobile.Controls.Chart
{
    /// <summary>
    /// Base of the charts: holds the entries and draws the chart on a canvas of the given size.
    /// Invalidated asks the view to paint again.
    /// </summary>
    public abstract class Chart
    {
        private IEnumerable<ChartEntry> _entries = Enumerable.Empty<ChartEntry>();

        public event EventHandler Invalidated;

        public IEnumerable<ChartEntry> Entries
        {
            get => _entries;
            set
            {
                _entries = value ?? Enumerable.Empty<ChartEntry>();
                Invalidate();
            }
        }

        public float Margin { get; set; } = 20;

        public float LabelTextSize { get; set; } = 26;

        public SKColor BackgroundColor { get; set; } = SKColors.Transparent;

        public SKColor LabelColor { get; set; } = SKColor.Parse("#6272AB");

        /// <summary>
        /// Lowest value of the entries; 0 when there are none.
        /// </summary>
        protected float MinValue => Entries.Any() ? Entries.Min(x => x.Value) : 0;

        /// <summary>
        /// Highest value of the entries; 0 when there are none.
        /// </summary>
        protected float MaxValue => Entries.Any() ? Entries.Max(x => x.Value) : 0;

        public void Draw(SKCanvas canvas, int width, int height)
        {
            canvas.Clear(BackgroundColor);
            DrawContent(canvas, width, height);
        }

        public abstract void DrawContent(SKCanvas canvas, int width, int height);

        protected void Invalidate()
        {
            Invalidated?.Invoke(this, EventArgs.Empty);
        }
    }
}
