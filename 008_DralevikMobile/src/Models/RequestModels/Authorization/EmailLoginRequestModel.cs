/*
 * Email and password credentials; MergeGuestUserId is nullable, so it can be left unset.
 */
namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class EmailLoginRequestModel
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public int? MergeGuestUserId { get; set; }
    }
}
