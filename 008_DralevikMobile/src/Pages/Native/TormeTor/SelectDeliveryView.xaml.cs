/*
 * Code-behind for the select_delivery screen; construction just builds the controls declared in
 * XAML.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
	[ScreenName("select_delivery")]
	public partial class SelectDeliveryView : BaseNativeView
	{
		public SelectDeliveryView()
		{
			InitializeComponent();
		}
	}
}
