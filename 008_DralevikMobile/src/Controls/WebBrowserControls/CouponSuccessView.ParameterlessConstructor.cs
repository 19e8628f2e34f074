/*
 * Parameterless constructor for a Grid view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponSuccessView : Grid
    {
        public CouponSuccessView()
        {
            // Builds the children declared in this class's XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}
