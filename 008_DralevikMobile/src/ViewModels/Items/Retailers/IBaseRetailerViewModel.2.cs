/*
 * Declares read-only access to a RetailerResponseModel through the Model property.
 */
using Dralevik.Mobile.Models.ResponseModel.Retailers;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public interface IBaseRetailerViewModel
    {
        RetailerResponseModel Model { get; }
    }
}
