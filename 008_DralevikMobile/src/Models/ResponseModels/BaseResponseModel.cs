/*
 * Minimal response shape holding only a Success flag, which CreateTagFromUrlResponseModel
 * inherits.
 */
namespace Dralevik.Mobile.Models.ResponseModels
{
    public class BaseResponseModel
    {
        public bool Success { get; set; }
    }
}
