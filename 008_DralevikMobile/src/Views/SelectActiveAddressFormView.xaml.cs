/*
 * Xamarin.Forms view whose layout loads from its XAML, optionally using a resource dictionary
 * supplied by the caller.
 */
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class SelectActiveAddressFormView : ContentView
    {
        public SelectActiveAddressFormView()
        {
            InitializeComponent();
        }

        public SelectActiveAddressFormView(ResourceDictionary dictionary)
        {
            // The dictionary is assigned before InitializeComponent so resource lookups made while
            // the XAML loads can find its entries.
            this.Resources = dictionary;
            InitializeComponent();
        }
    }
}
