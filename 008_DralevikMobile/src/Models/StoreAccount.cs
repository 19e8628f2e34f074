/*
 * Holds an email and password pair for a store account. Both are set in the constructor and can be
 * changed afterward.
 */
namespace Dralevik.Mobile.Models
{
    public class StoreAccount
    {
        public StoreAccount(string email, string password)
        {
            Email = email;
            Password = password;
        }

        public string Email { get; set; }
        public string Password { get; set; }
    }
}
