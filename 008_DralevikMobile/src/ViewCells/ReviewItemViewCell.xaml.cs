/*
 * Code-behind for a Xamarin.Forms cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReviewItemViewCell : ViewCell
    {
        public ReviewItemViewCell()
        {
            // Builds the XAML-declared view tree; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
