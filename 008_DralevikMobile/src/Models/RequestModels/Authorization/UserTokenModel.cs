/*
 * Holds two string properties, T and Ut, with no attributes or logic.
 */
namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class UserTokenModel
    {
        public string T { get; set; }
        public string Ut { get; set; }
    }
}
