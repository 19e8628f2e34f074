/*
 * A billing address form that shows or hides a default shipping address view and moves keyboard
 * focus from one field to the next. The default view is visible only when a shipping address
 * exists and "same as shipping" is chosen. On binding-context change that choice is read from
 * IsSameAsShippingAddress; the tap handler and static callbacks read the checkbox state instead.
 * Each Completed handler focuses the next control in the order full name, address, city, state
 * picker, then raises FocusChanged with that control as sender.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingAddressForm : Grid
    {

        public event EventHandler FocusChanged;
        public Xamarin.Forms.Element AddressFormEntry => AddressEntry;

        public bool HasShippingAddress
        {
            get => (bool)GetValue(HasShippingAddressProperty);
            set { SetValue(HasShippingAddressProperty, value); }
        }

        public bool IsSameAsShippingAddress
        {
            get => (bool)GetValue(IsSameAsShippingAddressProperty);
            set => SetValue(IsSameAsShippingAddressProperty, value);
        }

        public BillingAddressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resources is set before InitializeComponent so that the XAML's resource lookups can find
        /// entries in the supplied dictionary.
        /// </summary>
        public BillingAddressForm(ResourceDictionary resource)
        {
            Resources = resource;
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            DefaultShippingAddressView.IsVisible = HasShippingAddress && IsSameAsShippingAddress;
        }

        private void SameAsShippingAddress_OnTapped(object sender, EventArgs e)
        {
            // The tap toggles only the checkbox and does not write IsSameAsShippingAddress, so
            // visibility is recomputed from the checkbox.
            SameAsCheckBox.IsChecked = !SameAsCheckBox.IsChecked;
            DefaultShippingAddressView.IsVisible = HasShippingAddress && SameAsCheckBox.IsChecked;
        }

        private static void SameAsShippingChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The as-cast gives null for any other bindable, which is then skipped.
            var form = bindable as BillingAddressForm;
            if (form != null)
                form.DefaultShippingAddressView.IsVisible = form.HasShippingAddress && form.SameAsCheckBox.IsChecked;

        }

        private void OnFullNameCompleted(object sender, EventArgs e)
        {
            AddressEntry.Focus();
            // The sender passed is the newly focused control, not the entry that completed.
            FocusChanged?.Invoke(AddressEntry, EventArgs.Empty);
        }

        void OnAddressCompleted(object sender, EventArgs e)
        {
            CityEntry.Focus();
            FocusChanged?.Invoke(CityEntry, EventArgs.Empty);
        }

        void OnCityCompleted(object sender, EventArgs e)
        {
            StatePicker.Focus();
            FocusChanged?.Invoke(StatePicker, EventArgs.Empty);
        }

        static void OnIsAllowToSetSameAddressPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A non-bool value such as null is ignored and leaves both views as they were.
            if (newValue is bool)
            {
                var newvalue = (bool)newValue;
                var billingForm = bindable as BillingAddressForm;
                if (billingForm != null)
                {
                    billingForm.SameAsCheckBoxView.IsVisible = newvalue;
                    // False hides both views whatever the checkbox says; true with the checkbox
                    // unchecked shows the checkbox row but keeps the default view hidden.
                    billingForm.DefaultShippingAddressView.IsVisible = newvalue && billingForm.SameAsCheckBox.IsChecked;
                }
            }
        }
    }
}
