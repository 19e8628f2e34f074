/*
 * Lays out a retailer item as a Grid whose two command properties can be bound from outside and
 * whose ImageHeight sets the height of the XAML row named ImageRow. Setting ImageHeight fires a
 * static change callback, which recovers the view instance and copies the new value into that row.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class CashbackRetailerView : Grid
    {
        public ICommand SelectCommand { get => (ICommand)GetValue(SelectCommandProperty); set => SetValue(SelectCommandProperty, value); }
        public ICommand CashbackClickedCommand { get => (ICommand)GetValue(CashbackClickedCommandProperty); set => SetValue(CashbackClickedCommandProperty, value); }

        /// <summary>
        /// Both commands default to null until a binding or caller assigns one.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(CashbackRetailerView), null);
        public static readonly BindableProperty CashbackClickedCommandProperty = BindableProperty.Create(nameof(CashbackClickedCommand), typeof(ICommand), typeof(CashbackRetailerView), null);

        /// <summary>
        /// The callback fires only when the value changes, so leaving the 170 default in place does
        /// not push it to ImageRow.
        /// </summary>
        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(propertyName: nameof(ImageHeight),
                                                                                              returnType: typeof(double),
                                                                                              declaringType: typeof(CashbackRetailerView),
                                                                                              defaultValue: 170d,
                                                                                              propertyChanged: OnImageHeightPropertyChanged);

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty); set => SetValue(ImageHeightProperty, value);
        }

        public CashbackRetailerView()
        {
            // Creates ImageRow from the XAML, which UpdateImageHeight depends on.
            InitializeComponent();
        }

        private static void OnImageHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Static callbacks receive only the BindableObject, so the instance is recovered by
            // pattern match.
            if (bindable as CashbackRetailerView is CashbackRetailerView view)
            {
                view.UpdateImageHeight();
            }
        }

        void UpdateImageHeight()
        {
            // The double converts implicitly to an absolute GridLength, so 120 gives a fixed row
            // 120 units high.
            ImageRow.Height = ImageHeight;
        }
    }
}
