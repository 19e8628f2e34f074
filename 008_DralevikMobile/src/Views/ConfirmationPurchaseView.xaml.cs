/*
 * Content view whose second constructor attaches a caller-supplied resource dictionary before
 * loading the XAML layout.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    public partial class ConfirmationPurchaseView : ContentView
    {
        public ConfirmationPurchaseView() 
        {
            InitializeComponent();
        }

        public ConfirmationPurchaseView(ResourceDictionary resource)
        {
            // Assigned before InitializeComponent so StaticResource lookups made while loading the
            // XAML can find keys in this dictionary.
            this.Resources = resource;
            InitializeComponent();
        }
    }
}
