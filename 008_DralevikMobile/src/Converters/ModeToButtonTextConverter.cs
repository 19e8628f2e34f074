using System;
using System.Globalization;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Caption of the form button: inside the full checkout flow the form leads on to the next
    /// step, otherwise it only saves.
    /// </summary>
    public class ModeToButtonTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isFullProcess && isFullProcess
                ? AppResources.ContinueCheckout
                : AppResources.Save;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(ModeToButtonTextConverter)} converts one way only.");
        }
    }
}
