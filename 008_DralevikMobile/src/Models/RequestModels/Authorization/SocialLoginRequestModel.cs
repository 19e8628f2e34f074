/*
 * Social sign-in payload: provider uid and token, the SocialAuthType provider, an optional guest
 * id to merge, and a free-form options dictionary that may be null.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class SocialLoginRequestModel
    {
        public string Uid { get; set; }

        public string Token { get; set; }

        public SocialAuthType Provider { get; set; }

        public int? MergeGuestUserId { get; set; }

        public Dictionary<string, string> Options { get; set; }
    }
}
