/*
 * A reusable content view for one bottom-sheet entry that exposes a bindable command; the
 * constructor builds the view's layout from its compiled XAML.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomSheetItemView : ContentView
    {
        /// <summary>
        /// No default value is given, so Command stays null until bound or set.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(BottomSheetItemView));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public BottomSheetItemView()
        {
            // Loads the XAML-defined content; named elements exist only after this runs.
            InitializeComponent();
        }
    }
}
