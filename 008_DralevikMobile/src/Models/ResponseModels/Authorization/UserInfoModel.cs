/*
 * Describes the signed-in user: numeric id, tokens, the LoginType enum value, uid, email and name
 * fields.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.ResponseModels.Authorization
{
    public class UserInfoModel
    {
        public int UserId { get; set; }
        public string UserToken { get; set; }
        public LoginType LoginType { get; set; }
        public string Uid { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// These four are typed as object, so their JSON values are stored without conversion to a
        /// specific type.
        /// </summary>
        public object PreferredCurrency { get; set; }
        public object Influencer { get; set; }
        public object InfluencerImage { get; set; }
        public object InfluencerName { get; set; }
    }
}
