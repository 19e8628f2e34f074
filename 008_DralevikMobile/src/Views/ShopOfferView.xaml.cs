/*
 * Code-behind for a PancakeView subclass whose XAML layout is compiled at build time and loaded on
 * construction.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopOfferView : PancakeView
    {
        public ShopOfferView()
        {
            InitializeComponent();
        }
    }
}
