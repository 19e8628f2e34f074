using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Changes the case of the text by the converter parameter: "U" upper case, "L" lower case,
    /// "FU" first letter upper case. Any other parameter leaves the text unchanged.
    /// </summary>
    public class StringCaseConverter : IValueConverter
    {
        private const string UPPER = "U";
        private const string LOWER = "L";
        private const string FIRST_UPPER = "FU";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value?.ToString();
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            switch (parameter?.ToString())
            {
                case UPPER:
                    return text.ToUpper(culture);
                case LOWER:
                    return text.ToLower(culture);
                case FIRST_UPPER:
                    return char.ToUpper(text[0], culture) + text.Substring(1);
                default:
                    return text;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(StringCaseConverter)} converts one way only.");
        }
    }
}
