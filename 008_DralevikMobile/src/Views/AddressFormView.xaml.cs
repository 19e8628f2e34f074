using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Infrastructure;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Views
{
    public partial class AddressFormView : ContentView
    {
        public string Text { get; set; }

        public ICommand Command { get; set; }

        public bool HasButton { get; set; }

        public bool HasShippingText { get; set; }

        public bool HasMarkAsDefaultCheckBox { get; set; }

        public bool IsMarkAsDefault { get; set; }

        /// <summary>
        /// nameof ties each bindable property's name to its CLR property, so renaming a property
        /// here also renames the key that XAML attributes and bindings use.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableExtensions.Create<string, AddressFormView>(
            nameof(Text));

        public static readonly BindableProperty CommandProperty = BindableExtensions.Create<ICommand, AddressFormView>(
            nameof(Command));

        public static readonly BindableProperty HasButtonProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasButton), true);

        public static readonly BindableProperty HasShippingTextProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasShippingText), true);

        public static readonly BindableProperty HasMarkAsDefaultCheckBoxProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasMarkAsDefaultCheckBox), bindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Two-way, so ticking the check box in the form can write the value back to the bound
        /// source rather than only receiving it.
        /// </summary>
        public static readonly BindableProperty IsMarkAsDefaultProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(IsMarkAsDefault), bindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Loads the XAML-defined children, so nothing should touch them before this call.
        /// </summary>
        public AddressFormView()
        {
            InitializeComponent();
        }
    }
}
