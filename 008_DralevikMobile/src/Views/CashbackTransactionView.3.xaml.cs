using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlFilePath("Views/CashbackTransactionView.xaml")]
    public partial class CashbackTransactionView
    {
    }
}
