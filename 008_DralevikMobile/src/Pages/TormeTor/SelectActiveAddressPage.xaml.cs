/*
 * Xamarin.Forms page with compiled XAML, tagged with the screen name "select_active_address"; all
 * setup happens in its constructor.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ScreenName("select_active_address")]
	public partial class SelectActiveAddressPage : BaseContentPage
	{
		public SelectActiveAddressPage () : base(RuntimeContext.Application, SaveAreaType.AllSides)
		{
			// Builds the controls declared in the page's XAML; named elements stay null until this
			// runs.
			InitializeComponent ();
		}
	}
}
