/*
 * Adds an integer Id to the fields inherited from BaseListModel.
 */
using Dralevik.Mobile.Models.Base;

namespace Dralevik.Mobile.Models.RequestModel
{
    public class RequestListModel : BaseListModel
    {
        public int Id { get; set; }
    }
}
