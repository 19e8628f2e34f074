using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// One choice of the bottom sheet picker, ticked when selected. A tap runs Command with the
    /// choice.
    /// </summary>
    public partial class BottomSheetPickerItemView : ContentView
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(BottomSheetPickerItemView));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public BottomSheetPickerItemView()
        {
            InitializeComponent();
        }
    }
}
