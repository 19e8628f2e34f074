/*
 * Code-behind for a Xamarin.Forms content view defined in XAML.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    public partial class OrderItemView : ContentView
    {
        public OrderItemView()
        {
            // Loads the XAML layout; must run before the view is used.
            InitializeComponent();
        }
    }
}
