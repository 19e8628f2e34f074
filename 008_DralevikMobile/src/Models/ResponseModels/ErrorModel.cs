/*
 * Wraps a single error message string read from an Error field.
 */
namespace Dralevik.Mobile.Models.ResponseModels
{
    public class ErrorModel
    {
        public string Error { get; set; }
    }
}
