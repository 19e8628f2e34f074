/*
 * Code-behind for a compiled XAML view based on Controls.PancakeView, adding no behavior of its
 * own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BonusTransactionView : Controls.PancakeView
    {
        public BonusTransactionView()
        {
            // Builds the content declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
