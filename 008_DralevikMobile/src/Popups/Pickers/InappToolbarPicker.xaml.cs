/*
 * Builds a XAML-compiled picker popup that shows as a drop-down, starts with a None result and
 * pads its content by 10 on every side.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.Pickers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InappToolbarPicker
    {
        private const double Position = 35;

        public InappToolbarPicker() : base(
            PopupResult.None,
            new DropDownPopupStrategy(Position, 0),
            10)
        {
            InitializeComponent();
            // Setting Padding after InitializeComponent replaces any padding the XAML markup
            // assigns.
            Padding = new Thickness(10);
        }
    }
}
