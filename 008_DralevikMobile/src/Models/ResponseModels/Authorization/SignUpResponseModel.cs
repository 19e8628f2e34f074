/*
 * Carries the tokens, user id and email returned after an account is created, with no behavior of
 * its own.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Authorization
{
    public class SignUpResponseModel
    {
        public string Token { get; set; }

        public string UserToken { get; set; }

        public int UserId { get; set; }

        public string Email { get; set; }
    }
}
