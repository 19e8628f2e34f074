using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Shortens a text longer than the limit for the device (MaxLengthPhone or MaxLengthTablet) to
    /// that many characters, the last of them an ellipsis. A limit of zero or less leaves the text
    /// as it is.
    /// </summary>
    public class MaxLengthConverter : IValueConverter
    {
        private const string ELLIPSIS = "…";

        public int MaxLengthPhone { get; set; }

        public int MaxLengthTablet { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value?.ToString();
            var maxLength = Device.Idiom == TargetIdiom.Tablet ? MaxLengthTablet : MaxLengthPhone;

            if (string.IsNullOrEmpty(text) || maxLength <= 0 || text.Length <= maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength - ELLIPSIS.Length).TrimEnd() + ELLIPSIS;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(MaxLengthConverter)} converts one way only.");
        }
    }
}
