/*
 * Retailer item that adds nothing to UnderlinedRetailerViewModel except a distinct type.
 */
namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class TormeTorRetailerViewModel : UnderlinedRetailerViewModel
    {
        #region Constructors

        public TormeTorRetailerViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter) { }
        
        #endregion
    }
}
