/*
 * Retailer item with bindable underline and visibility flags for list layouts.
 */
namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class UnderlinedRetailerViewModel : RetailerWithCategoryViewModel
    {
        #region Private Fields

        /// <summary>
        /// Items start not underlined and visible. Both flags change only through their setters,
        /// which notify the view.
        /// </summary>
        private bool _isUnderlined;

        private bool _isVisible = true;

        #endregion

        #region Public Properties

        public bool IsUnderlined
        {
            get => _isUnderlined;
            set => SetField(ref _isUnderlined, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetField(ref _isVisible, value);
        }
        
        #endregion

        #region Constructors

        public UnderlinedRetailerViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter) { }
        
        #endregion
    }
}
