/*
 * Resource dictionary whose entries come from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KarmaFonts : ResourceDictionary
    {
        public KarmaFonts ()
        {
            // Without this call, the dictionary stays empty.
            InitializeComponent ();
        }
    }
}
