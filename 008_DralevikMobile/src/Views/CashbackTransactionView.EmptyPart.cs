namespace Dralevik.Mobile.Views
{
    public partial class CashbackTransactionView
    {
    }
}
