/*
 * Single integer count of unseen items, which is zero when absent.
 */
namespace Dralevik.Mobile.Models.ResponseModel.Notifications
{
    public class UnseenCountResponseModel
    {
        public int UnseenCount { get; set; }
    }
}
