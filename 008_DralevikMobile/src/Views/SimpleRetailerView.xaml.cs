namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Store card with the brand picture, the logo and the name; no cashback.
    /// </summary>
    public partial class SimpleRetailerView : BaseRetailerView
    {
        public SimpleRetailerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The full-width card of a "see all" list gets a taller picture.
        /// </summary>
        protected override void SeeAllValueChanged()
        {
            ImageRow.Height = IsSeeAllView ? 200 : 150;
        }
    }
}
