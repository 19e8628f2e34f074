/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    public partial class WalkthroughView : ContentView
    {
        public WalkthroughView()
        {
            // Builds the XAML-declared children before any named element is used.
            InitializeComponent();
        }
    }
}
