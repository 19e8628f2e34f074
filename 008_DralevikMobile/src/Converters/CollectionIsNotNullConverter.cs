using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// True when the value is a collection with at least one item; null and empty give false.
    /// </summary>
    public class CollectionIsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ICollection collection)
            {
                return collection.Count > 0;
            }

            return value is IEnumerable enumerable && enumerable.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(CollectionIsNotNullConverter)} converts one way only.");
        }
    }
}
