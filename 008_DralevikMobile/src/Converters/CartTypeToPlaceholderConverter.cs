using System;
using System.Globalization;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Converters
{
    /// <summary>
    /// Gives the image name of a card brand, e.g. CardType.Visa gives "ic_card_visa"; an unknown
    /// brand or no card gives the neutral "ic_card_default".
    /// </summary>
    public class CartTypeToPlaceholderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cardType = value is CardType type ? type : CardType.Default;
            return $"ic_card_{cardType.ToString().ToLowerInvariant()}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{nameof(CartTypeToPlaceholderConverter)} converts one way only.");
        }
    }
}
