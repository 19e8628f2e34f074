/*
 * Declares the popup tagged with screen name "remove", which yields a PopupResult and takes its
 * layout from compiled XAML.
 */
using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
	[ScreenName("remove")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RemovePopup : BasePopup<PopupResult>
	{
		public RemovePopup() : base(PopupResult.None, null, 10)
		{
			// Builds the controls declared in the XAML.
			InitializeComponent();
		}
	}
}
