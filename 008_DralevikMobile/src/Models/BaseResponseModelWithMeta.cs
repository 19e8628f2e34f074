/*
 * Extends the response envelope with a Meta value of its own type.
 */
namespace Dralevik.Mobile.Models
{
    public class BaseResponseModelWithMeta<T, TMeta>:BaseResponseModel<T>
    {
        public TMeta Meta { get; set; }
    }
}
