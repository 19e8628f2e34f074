/*
 * Code-behind for the select_active_address screen; its constructor only loads the XAML-defined
 * layout.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
	[ScreenName("select_active_address")]
    public partial class SelectActiveAddressView : BaseNativeView
    {
		public SelectActiveAddressView()
		{
			InitializeComponent();
		}
	}
}
