/*
 * Lets the view model ask this page to scroll its properties section into view. Each time the
 * binding context changes, the page hands the view model's context a callback that waits briefly
 * and then scrolls to the properties.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.TormeTor;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
	[ScreenName("tag_details")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TagDetailsPage : BaseContentPage
	{
		/// <summary>
		/// Null whenever the binding context is missing or of another type.
		/// </summary>
		TagDetailsViewModel ViewModel => BindingContext as TagDetailsViewModel;

		public TagDetailsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (ViewModel != null)
			{
				// Overwrites any callback set by an earlier binding context.
				ViewModel.Context.ScrollToProperties = new Action(ScrollToProperties);
			}
		}

		/// <summary>
		/// Scroll the view to properties
		/// </summary>
		private async void ScrollToProperties()
		{
			/*
			 * Glitch Prevention - Give the application some time to render all newly created information
			 */
			await Task.Delay(100);

			// Animates the scroll so the end of the properties container becomes visible.
			await MainLayout.BottomFadeLayout.MainScrollView.ScrollToAsync(MainLayout.PropertiesContainer, ScrollToPosition.End, true);
		}
	}
}
