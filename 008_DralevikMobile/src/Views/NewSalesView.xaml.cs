namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Sale card: the sale picture, the store, the sale text and the cashback rates. A tap hands the
    /// sale itself to SelectCommand.
    /// </summary>
    public partial class NewSalesView : BaseRetailerView
    {
        public NewSalesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The full-width card of the sales list gets a taller picture.
        /// </summary>
        protected override void SeeAllValueChanged()
        {
            ImageRow.Height = IsSeeAllView ? 180 : 130;
        }
    }
}
