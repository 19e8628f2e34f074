/*
 * Grid subclass whose children are declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListItemView : Grid
    {
        public ListItemView()
        {
            // Creates the XAML-declared children, which are absent until this runs.
            InitializeComponent();
        }
    }
}
