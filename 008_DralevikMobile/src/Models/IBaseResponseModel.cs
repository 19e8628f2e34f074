/*
 * Declares a nullable HttpStatusCode property, so a response may carry no status.
 */
using System.Net;

namespace Dralevik.Mobile.Models
{
    public interface IBaseResponseModel
    {
        HttpStatusCode? StatusCode { get; set; }
    }
}
