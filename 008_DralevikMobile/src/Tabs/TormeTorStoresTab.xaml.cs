/*
 * A stores tab with no header, tagged with its own screen name; the empty constructor adds nothing
 * to the base class.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{

    [ScreenName("retailers_see_all_tormetor")]
    public partial class TormeTorStoresTab : NoHeaderStoresTab
    {
        public TormeTorStoresTab()
        {
        }
    }
}
