/*
 * Adds nothing to the base valid, code and message response fields.
 */
namespace Dralevik.Mobile.Models.ResponseModel
{
    public class OrderResponseModel : BaseJavaResponseModel
    {
    }
}
