/*
 * Recently visited retailer item that adds nothing to UnderlinedRetailerViewModel except a
 * distinct type.
 */
namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class RecentlyVisitedRetailerViewModel : UnderlinedRetailerViewModel
    {
        #region Constructors

        public RecentlyVisitedRetailerViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter) { }
        
        #endregion
    }
}
