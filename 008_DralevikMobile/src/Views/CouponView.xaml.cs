/*
 * A coupon card built on PancakeView whose close button is driven by three bindable properties.
 * IsVisibleCloseButton controls whether the button shows, through its change callback.
 * CloseCommand and CommandParameter are copied onto the button whenever either one changes.
 */
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponView : PancakeView
    {
        public static readonly BindableProperty IsVisibleCloseButtonProperty =
BindableProperty.Create("IsVisibleCloseButton", typeof(bool), typeof(CouponView), false, BindingMode.TwoWay, propertyChanged: OnVisibleCloseButtonChanged);

        public static readonly BindableProperty CloseCommandProperty =
BindableProperty.Create("CloseCommand", typeof(ICommand), typeof(CouponView), null, BindingMode.TwoWay, propertyChanged: OnCommandPropertyChanged);
        public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create("CommandParameter", typeof(object), typeof(CouponView), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnCommandPropertyChanged);
        public object CommandParameter 
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        } 
        public bool IsVisibleCloseButton
        {
            get { return (bool)GetValue(IsVisibleCloseButtonProperty); }
            set { SetValue(IsVisibleCloseButtonProperty, value); }
        }
        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        public CouponView()
        {
            InitializeComponent();
            // The button starts hidden to match the false default of IsVisibleCloseButton, because
            // the change callback runs only when the value moves away from that default.
            CloseButton.IsVisible = false;
            ShowBordersJustForAndroid = true;
        }

        static void OnVisibleCloseButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as CouponView;
            view.CloseButton.IsVisible = (bool)newValue;
        }

        /// <summary>
        /// Both command properties share this handler. It re-reads both current values instead of
        /// using newValue, so the two can be set in either order. For example, if CommandParameter
        /// is set first and CloseCommand second, the button still ends up with both.
        /// </summary>
        static void OnCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as CouponView;
            view.CloseButton.Command = view.CloseCommand;
            view.CloseButton.CommandParameter = view.CommandParameter;
        }
    }
}
