using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Turns an icon name into the embedded SVG resource that SkiaIcon loads, the same name that
    /// SkiaIconSourceExtension builds in XAML. Null or empty stays null.
    /// </summary>
    public class SkiaIconSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value?.ToString();
            return string.IsNullOrEmpty(name) ? null : $"Dralevik.Mobile.Resources.Svg.{name}.svg";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(SkiaIconSourceConverter)} converts one way only.");
        }
    }
}
