namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Compact store row: the logo beside the name, category and cashback rates.
    /// </summary>
    public partial class TrendingRetailerView : BaseRetailerView
    {
        public TrendingRetailerView()
        {
            InitializeComponent();
        }
    }
}
