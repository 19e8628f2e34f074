using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Gives TrueValue for true and FalseValue for anything else, e.g. one of two colours.
    /// </summary>
    public class BoolToObjectConverter : IValueConverter
    {
        public object TrueValue { get; set; }

        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool boolValue && boolValue ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, TrueValue);
        }
    }
}
