/*
 * Declares the billing form's two bindable boolean properties, each sending value changes to a
 * static handler.
 */
using System.Timers;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class BillingAddressForm : Grid
    {
        /// <summary>
        /// Defaults to true; two-way binding pushes changes made in the form back to the source.
        /// </summary>
        public static readonly BindableProperty IsSameAsShippingAddressProperty =
            BindableExtensions.Create<bool, BillingAddressForm>(nameof(IsSameAsShippingAddress), true,
                BindingMode.TwoWay,
                propertyChanged: SameAsShippingChanged);

        /// <summary>
        /// One-way, so the form only receives this value from its source.
        /// </summary>
        public static readonly BindableProperty HasShippingAddressProperty = BindableExtensions.Create<bool, BillingAddressForm>(
            nameof(HasShippingAddress)
            , null
            , BindingMode.OneWay
            , propertyChanged: OnIsAllowToSetSameAddressPropertyChanged);

    }
}
