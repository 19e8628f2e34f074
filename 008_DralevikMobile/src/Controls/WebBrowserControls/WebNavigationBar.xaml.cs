/*
 * Grid subclass whose child controls are defined in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebNavigationBar : Grid
    {
        public WebNavigationBar()
        {
            // Creates the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
