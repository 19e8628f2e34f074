namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Featured store card: the brand picture over the logo, name, category and cashback rates.
    /// </summary>
    public partial class FeaturedRetailerView : BaseRetailerView
    {
        public FeaturedRetailerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The full-width card of a "see all" list gets a taller picture.
        /// </summary>
        protected override void SeeAllValueChanged()
        {
            ImageRow.Height = IsSeeAllView ? 190 : 140;
        }
    }
}
