/*
 * Contract for retailer items that expose their underlying response model.
 */
using Dralevik.Mobile.Models.ResponseModel.Retailers;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public interface IBaseRetailerViewModel
    {
        RetailerResponseModel Model { get; }
    }
}
