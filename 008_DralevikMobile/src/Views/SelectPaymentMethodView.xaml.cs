/*
 * A content view that loads its XAML layout, optionally with resources supplied by the caller.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
	public partial class SelectPaymentMethodView : ContentView
	{
        public SelectPaymentMethodView ()
		{
			InitializeComponent ();
		}

        public SelectPaymentMethodView(ResourceDictionary dictionary)
        {
            // Set before InitializeComponent so static resource lookups made while the XAML loads
            // can find these entries.
            Resources = dictionary;
            InitializeComponent();
        }
    }
}
