/*
 * Screen tracked as select_active_card whose content is a SelectPaymentMethodView built from
 * resources loaded by InitializeComponent.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [ScreenName("select_active_card")]
    public partial class SelectActivePaymentCardView : BaseNativeView
    {
        public SelectActivePaymentCardView()
        {
            InitializeComponent();
            Content = new SelectPaymentMethodView(Resources);
        }
    }
}
