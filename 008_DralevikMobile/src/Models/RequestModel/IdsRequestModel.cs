/*
 * Request body holding a list of integer ids, which stays null unless assigned.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.RequestModel
{
    public class IdsRequestModel
    {
        public List<int> Ids { get; set; }
    }
}
