/*
 * Bindable retailer item built from a RetailerCommandParameter. The constructor copies the
 * response model's name, logo, preview image and media type into notifying properties, while
 * Priority and Model read straight through to the parameter. RetailerCommandParameter bundles the
 * retailer's group, its response model and its list positions, so one object can be handed to a
 * command.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class BaseRetailerViewModel : ExtendedBindableObject, IBaseRetailerViewModel
    {
        #region Private Fields

        private string _name;
        private string _logo;
        private string _brandImage;
        private string _mediaType;

        #endregion

        #region Public Properties

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public string Logo
        {
            get => _logo;
            set => SetField(ref _logo, value);
        }

        public string BrandImage
        {
            get => _brandImage;
            set => SetField(ref _brandImage, value);
        }

        public string MediaType
        {
            get => _mediaType;
            set => SetField(ref _mediaType, value);
        }

        /// <summary>
        /// Plain auto-properties: changing them after construction raises no notification and does
        /// not update RetailerCommandParameter.
        /// </summary>
        public int AbsolutePosition { get; set; }

        public int? RelativePosition { get; set; }

        /// <summary>
        /// Reads through Model each time, so it follows the response model instead of holding a
        /// copy.
        /// </summary>
        public int? Priority => Model.Priority;

        public RetailerCommandParameter RetailerCommandParameter { get; }

        public Models.ResponseModel.Retailers.RetailerResponseModel Model => RetailerCommandParameter.Model;

        #endregion

        #region Constructors

        public BaseRetailerViewModel(RetailerCommandParameter retailerCommandParameter)
        {
            RetailerCommandParameter = retailerCommandParameter;
            // Positions are copied at construction, when AbsolutePosition is still 0 and
            // RelativePosition is null. Later assignments to this view model's positions are not
            // carried over to the parameter.
            RetailerCommandParameter.AbsolutePosition = AbsolutePosition;
            RetailerCommandParameter.RelativePosition = RelativePosition;

            // Model is read through the parameter, so a parameter whose Model is null throws here.
            Name = Model.Name;
            Logo = Model.LogoImageUri;
            BrandImage = Model.PreviewImageUri;
            MediaType = Model.MediaType;
        }
        
        #endregion
    }

    /// <summary>
    /// The group and model are fixed at construction; only the two positions can be changed.
    /// </summary>
    public class RetailerCommandParameter
    {
        public int AbsolutePosition { get; set; }

        public int? RelativePosition { get; set; }

        public int? Priority => Model.Priority;

        public RetailerGroup RetailerGroup { get; }

        public Models.ResponseModel.Retailers.RetailerResponseModel Model { get; }

        public RetailerCommandParameter(RetailerGroup retailerGroup, Models.ResponseModel.Retailers.RetailerResponseModel model)
        {
            RetailerGroup = retailerGroup;
            Model = model;
        }
    }
}
