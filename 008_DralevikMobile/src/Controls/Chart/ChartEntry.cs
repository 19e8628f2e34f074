using SkiaSharp;

namespace Dralevik.Mobile.Controls.Chart
{
    /// <summary>
    /// One value of a chart with the label drawn under it and the text shown for its value.
    /// </summary>
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        /// <summary>
        /// False for a value filled in between measured ones; only real values get a point.
        /// </summary>
        public bool IsRealValue { get; set; } = true;

        public SKColor Color { get; set; } = SKColors.Black;
    }
}
