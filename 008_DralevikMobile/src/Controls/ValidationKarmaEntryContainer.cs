/*
 * Stacks a supplied KarmaEntryContainer above a small validation label whose style, text and
 * visibility are bound to this control and to the entry. Only an empty StackLayout is shown until
 * KarmaEntry is set. Each later assignment clears the stack and rebuilds it around the new entry.
 */
using Dralevik.Mobile.Converters;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class ValidationKarmaEntryContainer : ContentView
    {
        public static readonly BindableProperty KarmaEntryProperty = BindableProperty.Create("KarmaEntry", typeof(KarmaEntryContainer), typeof(ValidationKarmaEntryContainer), null, BindingMode.OneWay);
        /// <summary>
        /// The default style is looked up once, when the class's static fields initialize, so the
        /// resource must already be loaded by then.
        /// </summary>
        public static readonly BindableProperty ValidationLabelStyleProperty = BindableProperty.Create("ValidationLabelStyle", typeof(Style), typeof(ValidationKarmaEntryContainer), ResourcesHelper.GetResource<Style>("LightPinkTextColorLabelStyle"), BindingMode.OneWay);
        public static readonly BindableProperty ValidationTextProperty = BindableProperty.Create("ValidationText", typeof(string), typeof(ValidationKarmaEntryContainer), null, BindingMode.OneWay);

        public KarmaEntryContainer KarmaEntry
        {
            set => SetValue(KarmaEntryProperty, value);
            get => (KarmaEntryContainer)GetValue(KarmaEntryProperty);
        }

        public Style ValidationLabelStyle
        {
            set => SetValue(ValidationLabelStyleProperty, value);
            get => (Style)GetValue(ValidationLabelStyleProperty);
        }

        public string ValidationText
        {
            set => SetValue(ValidationTextProperty, value);
            get => (string)GetValue(ValidationTextProperty);
        }

        private StackLayout _layout;
        private Label _validationLabel;

        public ValidationKarmaEntryContainer()
        {
            _validationLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Start
            };
            _layout = new StackLayout
            {
                Spacing = 5
            };

            Content = _layout;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only a KarmaEntry change rebuilds the stack; changes to ValidationText or
            // ValidationLabelStyle reach the label through the bindings made here.
            if (propertyName == KarmaEntryProperty.PropertyName)
            {
                // Clearing first keeps a replaced entry from staying in the stack next to the new
                // one.
                _layout.Children.Clear();
                _layout.Children.Add(KarmaEntry);
                _layout.Children.Add(_validationLabel);

                _validationLabel.SetBinding(StyleProperty, new Binding(nameof(ValidationLabelStyle), source: this));
                _validationLabel.SetBinding(Label.TextProperty, new Binding(nameof(ValidationText), source: this));
                // Visibility tracks the entry's IsValid property as passed through
                // BooleanInverter. Rebinding here points it at the current entry instead of any
                // earlier one.
                _validationLabel.SetBinding(IsVisibleProperty, new Binding("IsValid", converter: new BooleanInverter(), source: KarmaEntry));
            }
        }
    }
}
