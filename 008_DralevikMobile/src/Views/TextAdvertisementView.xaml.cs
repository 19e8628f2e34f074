/*
 * Code-behind for a XAML-defined view derived from PancakeView, with its XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextAdvertisementView : PancakeView
    {
        public TextAdvertisementView()
        {
            // Builds the elements declared in the matching XAML; they exist only after this call.
            InitializeComponent();
        }
    }
}
