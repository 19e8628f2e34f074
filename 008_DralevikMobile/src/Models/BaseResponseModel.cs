/*
 * Generic response envelope that carries a typed payload, an error list and the HTTP status, and
 * combines them into a single success flag.
 */
using Dralevik.Mobile.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class BaseResponseModel<T> : IBaseResponseModel
    {
        public virtual T Data { get; set; }

        public List<string> Errors { get; set; }

        /// <summary>
        /// Excluded from JSON, so it stays null after deserialization until the caller assigns it.
        /// While it is null, IsSuccess is false.
        /// </summary>
        [JsonIgnore]
        public HttpStatusCode? StatusCode { get; set; }

        public bool IsSuccess
        {
            get
            {
                return (Errors == null || !Errors.Any()) && (Data != null) && StatusCode.HasValue && StatusCode.Value.IsSuccess();
            }
        }
    }
}
