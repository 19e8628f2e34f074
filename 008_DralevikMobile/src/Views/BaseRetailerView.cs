/*
 * Supplies a Grid base class for retailer views with two bindable command properties and a
 * bindable flag. This class stores the commands but never invokes them. Changing the flag goes
 * through a static callback to a virtual hook that subclasses can override.
 */
using System.Windows.Input;

using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    public class BaseRetailerView : Grid
    {
        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create("SelectCommand", typeof(ICommand), typeof(BaseRetailerView));
        public ICommand SelectCommand { get => (ICommand)GetValue(SelectCommandProperty); set => SetValue(SelectCommandProperty, value); }

        public static readonly BindableProperty CashbackClickedCommandProperty = BindableProperty.Create("CashbackClickedCommand", typeof(ICommand), typeof(BaseRetailerView));
        public ICommand CashbackClickedCommand { get => (ICommand)GetValue(CashbackClickedCommandProperty); set => SetValue(CashbackClickedCommandProperty, value); }


        /// <summary>
        /// The default is false, so the callback runs only once a different value is set. The
        /// initial default never triggers it.
        /// </summary>
        public static readonly BindableProperty IsSeeAllViewProperty = BindableProperty.Create("IsSeeAllView", typeof(bool), typeof(BaseRetailerView), false, propertyChanged: OnIsSeeAllViewPropertyChanged);
        public bool IsSeeAllView { get => (bool)GetValue(IsSeeAllViewProperty); set => SetValue(IsSeeAllViewProperty, value); }

        private static void OnIsSeeAllViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Static callbacks receive only a BindableObject, so the cast is needed to reach the
            // instance hook.
            if (bindable is BaseRetailerView view)
                view.SeeAllValueChanged();
        }

        /// <summary>
        /// Empty by default, so subclasses that ignore the flag need not override it.
        /// </summary>
        protected virtual void SeeAllValueChanged() { }
    }
}
