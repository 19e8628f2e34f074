/*
 * Same shape as ErrorModel, but reads a field named Errors, which is still one string.
 */
namespace Dralevik.Mobile.Models.ResponseModels
{
    public class ErrorsModel
    {
        public string Errors { get; set; }
    }
}
