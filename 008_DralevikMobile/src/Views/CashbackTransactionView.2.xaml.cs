/*
 * A Xamarin.Forms view built on PancakeView, with its content taken from compiled XAML.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashbackTransactionView : PancakeView
	{
		public CashbackTransactionView ()
		{
			// Loads the children declared in XAML; without this call the view stays empty.
			InitializeComponent ();
		}
	}
}
