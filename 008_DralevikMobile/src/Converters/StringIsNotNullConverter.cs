using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// True when the value is a string with some text; null and empty give false.
    /// </summary>
    public class StringIsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(StringIsNotNullConverter)} converts one way only.");
        }
    }
}
