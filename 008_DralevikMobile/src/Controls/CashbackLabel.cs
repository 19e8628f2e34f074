/*
 * Shows a cashback value in a rounded PancakeView holding one label. The label's text is rebuilt
 * in OnCashbackValueChanged from the bound value: double, float and int values go through the
 * virtual FormatValue, which a subclass can override, and any other value is shown with ToString.
 * Colours come from dynamic resources, so they follow changes to those resources.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Pill showing a retailer's cashback. A number is shown as a percentage, text as it is.
    /// </summary>
    public class CashbackLabel : PancakeView
    {
        public static readonly BindableProperty CashbackValueProperty = BindableProperty.Create(nameof(CashbackValue), typeof(object), typeof(CashbackLabel), null, propertyChanged: OnCashbackValueChanged);

        /// <summary>
        /// Created once in the constructor and exposed to subclasses so they can restyle it.
        /// </summary>
        protected Label TextLabel { get; }

        public object CashbackValue
        {
            get => GetValue(CashbackValueProperty);
            set => SetValue(CashbackValueProperty, value);
        }

        public CashbackLabel()
        {
            CornerRadius = 10;
            Padding = new Thickness(8, 3);
            VerticalOptions = LayoutOptions.Center;
            SetDynamicResource(BackgroundColorProperty, "DynamicLightBlueColor");

            TextLabel = new Label
            {
                FontSize = 12,
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            TextLabel.SetDynamicResource(Label.TextColorProperty, "DynamicMainBlueColor");

            Content = TextLabel;
        }

        /// <summary>
        /// Text for a numeric value, e.g. 2.5 gives "2.5%".
        /// </summary>
        protected virtual string FormatValue(double value) => $"{value.ToString("0.##").Replace(',', '.')}%";

        private static void OnCashbackValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (CashbackLabel)bindable;

            // Only these three numeric types get the percent form. Other types, such as decimal or
            // long, fall to the default case and show no percent sign. The int and float values
            // widen to double before formatting.
            switch (newValue)
            {
                case double number:
                    label.TextLabel.Text = label.FormatValue(number);
                    break;
                case float number:
                    // Float widening can add noise, for example 0.1f becomes 0.100000001490116,
                    // but the "0.##" format rounds it back to "0.1%".
                    label.TextLabel.Text = label.FormatValue(number);
                    break;
                case int number:
                    label.TextLabel.Text = label.FormatValue(number);
                    break;
                default:
                    // A null value clears the text. The callback runs only on a change, so the
                    // label stays empty until a value is first set.
                    label.TextLabel.Text = newValue?.ToString();
                    break;
            }
        }
    }
}
