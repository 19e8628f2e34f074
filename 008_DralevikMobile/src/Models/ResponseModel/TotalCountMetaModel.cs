/*
 * Single total count, which is zero when absent, with no explicit JSON key.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class TotalCountMetaModel
    {
        public int TotalCount { get; set; }
    }
}
