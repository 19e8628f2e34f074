/*
 * Code-behind for the kp_tag_details screen. Once a view model is bound, it gives the view model's
 * context a callback that scrolls the properties container to the end. It also resets the main
 * layout's margins whenever the orientation changes.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
	[ScreenName("kp_tag_details")]
	public partial class TagDetailsNativeView : BaseNativeView
	{
		private Models.Native.TagDetailsNativeViewModel ViewModel => BindingContext as Models.Native.TagDetailsNativeViewModel;
		public TagDetailsNativeView()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
            base.OnBindingContextChanged();

			if (ViewModel != null){
				ViewModel.Context.ScrollToProperties = ScrollToProperties;
			}
        }

		private async void ScrollToProperties(){
			// Waits 100 ms before scrolling; being async void, the callback returns to its caller
			// before the scroll happens.
			await Task.Delay(100);

			await MainLayout.BottomFadeLayout.MainScrollView.ScrollToAsync(MainLayout.PropertiesContainer, ScrollToPosition.End, true);
		}

		public override void PrepareViewForLandscapeOrientation()
		{
			base.PrepareViewForLandscapeOrientation();

			int width = 100;
			var screenSize = DeviceService.GetScreenSize();

			// Side margins drop from 100 to 50 when the longer screen side is under 700, e.g.
			// 400x650; a square screen keeps 100.
			if (
				(screenSize.Height > screenSize.Width && screenSize.Height < 700) ||
				(screenSize.Height < screenSize.Width && screenSize.Width < 700)
			)
			{
				width = 50;
			}

			MainLayout.Margin = new Thickness(
				width,
				0,
				width,
				(IsXFamily ? 20 : 10).OnDevice(20)
			);
		}

		public override void PrepareViewForPortraitOrientation()
		{
			base.PrepareViewForPortraitOrientation();

			MainLayout.Margin = new Thickness(
				0,
				0,
				0,
				(IsXFamily ? 50 : 20).OnDevice(20)
			);
		}
	}
}
