using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// One option of the notification menu: icon and name, red for a destructive option. A tap
    /// runs Command with the option.
    /// </summary>
    public partial class NotificationBottomSheetItemView : ContentView
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(NotificationBottomSheetItemView));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public NotificationBottomSheetItemView()
        {
            InitializeComponent();
        }
    }
}
