/*
 * Featured retailer item that adds nothing to RetailerWithCategoryViewModel except a distinct
 * type.
 */
namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class FeaturedRetailerViewModel : RetailerWithCategoryViewModel
    {
        #region Constructors

        public FeaturedRetailerViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter) { }

        #endregion
    }
}
