/*
 * A Xamarin.Forms view whose layout is compiled from its XAML. It exposes a close command, a
 * select-all command and an item count as bindable properties, so a hosting page can bind them.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiselectControl : ContentView
    {
        public static readonly BindableProperty CloseCommandProperty = BindableExtensions.Create<ICommand, MultiselectControl>(nameof(CloseCommand), null, BindingMode.OneWay, null);
        public static readonly BindableProperty SelectAllCommandProperty = BindableExtensions.Create<ICommand, MultiselectControl>(nameof(SelectAllCommand), null, BindingMode.OneWay, null);
        public static readonly BindableProperty ItemsCountProperty = BindableExtensions.Create<int, MultiselectControl>(nameof(ItemsCount), null, BindingMode.OneWay, null);

        /// <summary>
        /// Each CLR property reads and writes the view's bindable-property store through GetValue
        /// and SetValue, so values set by bindings or XAML appear here, and setting them updates
        /// the same store.
        /// </summary>
        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public ICommand SelectAllCommand
        {
            get => (ICommand)GetValue(SelectAllCommandProperty);
            set => SetValue(SelectAllCommandProperty, value);
        }

        public int ItemsCount
        {
            get => (int)GetValue(ItemsCountProperty);
            set => SetValue(ItemsCountProperty, value);
        }

        public MultiselectControl()
        {
            // Builds the children declared in the XAML; named elements stay unassigned until this
            // call runs.
            InitializeComponent();
        }
    }
}
