using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Pill showing a retailer's boosted (plus) cashback next to the regular one, in the
    /// inverted colours and with a leading plus sign.
    /// </summary>
    public class CashbackPlusLabel : CashbackLabel
    {
        public CashbackPlusLabel()
        {
            SetDynamicResource(BackgroundColorProperty, "DynamicMainBlueColor");
            TextLabel.TextColor = Color.White;
        }

        protected override string FormatValue(double value) => $"+{base.FormatValue(value)}";
    }
}
