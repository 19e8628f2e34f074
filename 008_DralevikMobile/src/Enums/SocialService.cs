using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Sharing channels, each tagged with a lowercase Description string. Email is the default
    /// value 0.
    /// </summary>
    public enum SocialService
    {
        /// <summary>
        /// Email has the default value 0, so any unset SocialService reads as Email.
        /// </summary>
        [Description("email")]
        Email,

        [Description("facebook")]
        Facebook,

        [Description("twitter")]
        Twitter,

        [Description("facebook_messenger")]
        FacebookMessenger,

        [Description("whatsapp")]
        Whatsapp
    }
}
