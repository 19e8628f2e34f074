/*
 * Code-behind whose constructor loads the compiled XAML layout into this PancakeView subclass.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashbackTransactionView : PancakeView
    {
        public CashbackTransactionView()
        {
            // Builds the XAML-declared content, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
