/*
 * A reusable Xamarin.Forms address form that a host page configures through bindable properties:
 * whether it shows a button, shipping text, a mark-as-default check box and a same-address option,
 * and whether it is a billing or shipping form. Each CLR property only wraps GetValue and SetValue
 * on a static BindableProperty, so bindings, styles and code all share one value store.
 */
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Views
{
    public partial class AddressFormView : ContentView
    {
        /// <summary>
        /// Keep these accessors free of extra logic, because XAML bindings call SetValue on the
        /// BindableProperty directly and skip the CLR setter.
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public bool HasButton
        {
            get => (bool)GetValue(HasButtonProperty);
            set => SetValue(HasButtonProperty, value);
        }

        public bool HasShippingText
        {
            get => (bool)GetValue(HasShippingTextProperty);
            set => SetValue(HasShippingTextProperty, value);
        }

        public bool HasMarkAsDefaultCheckBox
        {
            get => (bool)GetValue(HasMarkAsDefaultCheckBoxProperty);
            set => SetValue(HasMarkAsDefaultCheckBoxProperty, value);
        }

        public bool IsMarkAsDefault
        {
            get => (bool)GetValue(IsMarkAsDefaultProperty);
            set => SetValue(IsMarkAsDefaultProperty, value);
        }

        /// <summary>
        /// A billing form asks for the full name; a shipping form asks for first and last name and
        /// the phone number.
        /// </summary>
        public bool IsBillingForm
        {
            get => (bool)GetValue(IsBillingFormProperty);
            set => SetValue(IsBillingFormProperty, value);
        }

        public bool HasSetSameAddress
        {
            get => (bool)GetValue(HasSetSameAddressProperty);
            set => SetValue(HasSetSameAddressProperty, value);
        }

        public bool IsSameAsShippingAddress
        {
            get => (bool)GetValue(IsSameAsShippingAddressProperty);
            set => SetValue(IsSameAsShippingAddressProperty, value);
        }

        /// <summary>
        /// Each property is registered under nameof its CLR property, and the binding engine
        /// matches by that name, so renaming one side alone breaks the binding.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableExtensions.Create<string, AddressFormView>(
            nameof(Text));

        public static readonly BindableProperty CommandProperty = BindableExtensions.Create<ICommand, AddressFormView>(
            nameof(Command));

        /// <summary>
        /// HasButton and HasShippingText pass true as an extra argument to the helper, unlike Text
        /// and Command.
        /// </summary>
        public static readonly BindableProperty HasButtonProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasButton), true);

        public static readonly BindableProperty HasShippingTextProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasShippingText), true);

        /// <summary>
        /// TwoWay here lets a value changed on this view flow back to whatever source it is bound
        /// to.
        /// </summary>
        public static readonly BindableProperty HasMarkAsDefaultCheckBoxProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(HasMarkAsDefaultCheckBox), bindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty IsMarkAsDefaultProperty =
            BindableExtensions.Create<bool, AddressFormView>(nameof(IsMarkAsDefault), bindingMode: BindingMode.TwoWay);

        /// <summary>
        /// These use BindableProperty.Create directly with an explicit default of false and the
        /// default binding mode.
        /// </summary>
        public static readonly BindableProperty IsBillingFormProperty =
            BindableProperty.Create(nameof(IsBillingForm), typeof(bool), typeof(AddressFormView), false);

        public static readonly BindableProperty HasSetSameAddressProperty =
            BindableProperty.Create(nameof(HasSetSameAddress), typeof(bool), typeof(AddressFormView), false);

        /// <summary>
        /// Two-way, so the same-as-shipping check box writes back to the page's view model.
        /// </summary>
        public static readonly BindableProperty IsSameAsShippingAddressProperty =
            BindableProperty.Create(nameof(IsSameAsShippingAddress), typeof(bool), typeof(AddressFormView), false, BindingMode.TwoWay);

        public AddressFormView()
        {
            // InitializeComponent builds the XAML-defined children and must run before any of them
            // is accessed.
            InitializeComponent();
        }
    }
}
