/*
 * Five optional strings: a token plus referral and campaign fields, all null until set, with no
 * explicit JSON keys.
 */
namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class GuestSignUpRequestModel
    {
        public string UidToken { get; set; }

        public string ReferralCode { get; set; }

        public string ReferralSrc { get; set; }

        public string Campaign { get; set; }

        public string SubCampaign { get; set; }
    }
}
