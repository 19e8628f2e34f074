/*
 * Code-behind registered as screen kp_loading; its constructor only builds the XAML-declared
 * layout.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
	[ScreenName("kp_loading")]
	public partial class SnrtLoadingView : BaseNativeView
	{
		public SnrtLoadingView()
		{
			InitializeComponent();
		}
	}
}
