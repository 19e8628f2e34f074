/*
 * Code-behind for a compiled XAML view that derives from PancakeView and adds no logic.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagViewHorizontal : PancakeView
    {
        public TagViewHorizontal()
        {
            // Builds the elements declared in the paired XAML; they exist only after this call.
            InitializeComponent();
        }
    }
}
