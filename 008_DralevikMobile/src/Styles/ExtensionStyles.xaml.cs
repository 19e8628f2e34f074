/*
 * Resource dictionary whose entries come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtensionStyles : ResourceDictionary
    {
        public ExtensionStyles()
        {
            // Fills this dictionary from the XAML; without this call it stays empty.
            InitializeComponent();
        }
    }
}
