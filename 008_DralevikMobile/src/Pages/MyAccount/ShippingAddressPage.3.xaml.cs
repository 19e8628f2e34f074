/*
 * Tags a content page with screen name "shipping_address"; its constructor just loads the XAML
 * layout.
 */
using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [ScreenName("shipping_address")]
    public partial class ShippingAddressPage : BaseContentPage
    {
        public ShippingAddressPage()
        {
            InitializeComponent();
        }
    }
}
