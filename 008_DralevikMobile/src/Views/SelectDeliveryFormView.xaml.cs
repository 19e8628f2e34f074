/*
 * A XAML-defined content view, optionally given a shared resource dictionary.
 */
using Dralevik.Mobile.Models;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
	public partial class SelectDeliveryFormView : ContentView
	{
		public SelectDeliveryFormView()
		{
			InitializeComponent();
		}

		public SelectDeliveryFormView (ResourceDictionary dictionary)
		{
			// Assigned before InitializeComponent so the XAML's static resource lookups can find
			// keys in the supplied dictionary.
			Resources = dictionary;
			InitializeComponent();
		}

	}
}
