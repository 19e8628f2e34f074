/*
 * Carries a social sign-in user: the uid and token, plus an Options dictionary that the
 * constructor fills from whichever profile fields are non-null. The raw response text is kept out
 * of JSON.
 */
using Dralevik.Mobile.Enums;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class SocialUserModel
    {
        public string Uid { get; }
        public string Token { get; }
        public Dictionary<string, string> Options { get; }

        [JsonIgnore]
        public string SocialDataResponse { get; set; }
        public SocialAuthType SocialAuthType { get; set; }
        public int? GuestMergeId { get; set; }
        
        public SocialUserModel(
            string uid,
            string token,
            string firstName,
            string lastName,
            string email,
            string name = null)
        {
            Uid = uid;
            Token = token;
            Options = new Dictionary<string, string>();

            // Without a name, one is built from the first name then the last name. Null parts
            // render as empty text, so a first name "X" with no last name gives "X ", and both
            // null give a single space.
            if (name == null)
            {
                name = $"{firstName} {lastName}";
            }

            if (uid != null)
            {
                Options.Add("id", uid);
            }

            if (firstName != null)
            {
                Options.Add("first_name", firstName);
            }

            if (lastName != null)
            {
                Options.Add("last_name", lastName);
            }

            if (email != null)
            {
                Options.Add("email", email);
            }

            // Because of the fallback above, name is never null here, so the name key is always
            // added.
            if (name != null)
            {
                Options.Add("name", name);
            }
        }
    }
}
