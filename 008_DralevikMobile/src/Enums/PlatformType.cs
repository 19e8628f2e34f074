using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    public enum PlatformType
    {
        /// <summary>
        /// Description strings are the text form of each platform.
        /// </summary>
        [Description("mobile_app")]
        App,

        [Description("mobile_inapp")]
        InApp,

        [Description("mobile_extension")]
        Extension
    }
}
