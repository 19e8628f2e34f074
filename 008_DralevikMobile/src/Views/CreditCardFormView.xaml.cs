using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Card number, expiry date, CVV and cardholder name, bound to a BaseCreditCardViewModel. The
    /// submit button shows only when the host gives a Command; its caption is Text.
    /// </summary>
    public partial class CreditCardFormView : ContentView
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CreditCardFormView), null, propertyChanged: OnCommandChanged);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CreditCardFormView), null);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public CreditCardFormView()
        {
            InitializeComponent();
        }

        private static void OnCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CreditCardFormView view)
            {
                view.SubmitButton.IsVisible = newValue != null;
            }
        }
    }
}
