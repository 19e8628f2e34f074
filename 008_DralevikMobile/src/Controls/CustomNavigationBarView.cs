/*
 * Declares a ContentView subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
	public class CustomNavigationBarView : ContentView
	{
		public CustomNavigationBarView ()
		{
		}
	}
}
