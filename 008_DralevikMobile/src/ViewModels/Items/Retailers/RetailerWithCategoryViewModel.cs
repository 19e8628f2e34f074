/*
 * Retailer item that adds a bindable category label on top of the cashback values.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class RetailerWithCategoryViewModel : CashbackRetailerViewModel
    {
        #region Private Fields

        /// <summary>
        /// The constructor leaves Category null, so a caller must assign it before any label shows.
        /// </summary>
        private string _category;

        #endregion

        #region Public Properties

        public string Category
        {
            get => _category;
            set => SetField(ref _category, value);
        }
        
        #endregion

        #region Constructors

        public RetailerWithCategoryViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter) { }
        
        #endregion
    }
}
