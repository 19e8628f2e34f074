/*
 * Code-behind for a compiled XAML absolute layout whose constructor only builds its declared
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuItemViewCell : AbsoluteLayout
    {
        public MenuItemViewCell()
        {
            // Creates the children declared in the paired XAML; without this call the layout stays
            // empty.
            InitializeComponent();
        }
    }
}
