/*
 * Selectable favourite-retailer item that wraps a stored RetailerEntity and exposes its logo, plus
 * bindable selection and badge text.
 */
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class FavouriteRetailerViewModel : ExtendedBindableObject
    {
        #region Private Fields

        private bool _isSelected;
        private string _logo;
        private string _badgeText;

        #endregion

        #region Public Properties

        /// <summary>
        /// Kept as given; only LogoImageUri is copied into a notifying property.
        /// </summary>
        public RetailerEntity Model { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        public string Logo
        {
            get => _logo;
            set => SetField(ref _logo, value);
        }

        /// <summary>
        /// The constructor never sets BadgeText or IsSelected, so they start as null and false.
        /// </summary>
        public string BadgeText
        {
            get => _badgeText;
            set => SetField(ref _badgeText, value);
        }

        #endregion

        #region Constructors

        public FavouriteRetailerViewModel(RetailerEntity model)
        {
            Model = model;
            Logo = model.LogoImageUri;
        }

        #endregion
    }
}
