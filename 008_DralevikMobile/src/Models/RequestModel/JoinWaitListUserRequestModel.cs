/*
 * Plain holder of first name, last name and email strings, with no validation and no JSON key
 * attributes.
 */
namespace Dralevik.Mobile.Models.RequestModel
{
    public class JoinWaitListUserRequestModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
    }
}
