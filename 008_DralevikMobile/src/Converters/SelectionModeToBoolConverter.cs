using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// True when a collection's SelectionMode lets items be selected (Single or Multiple).
    /// </summary>
    public class SelectionModeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is SelectionMode selectionMode && selectionMode != SelectionMode.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isSelectable && isSelectable ? SelectionMode.Multiple : SelectionMode.None;
        }
    }
}
