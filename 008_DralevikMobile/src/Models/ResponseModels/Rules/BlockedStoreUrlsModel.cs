/*
 * A plain list of domain strings read from a Domains field.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Rules
{
    public class BlockedStoreUrlsModel
    {
        public List<string> Domains { get; set; }
    }
}
