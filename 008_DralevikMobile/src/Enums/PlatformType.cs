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
        Extension,

        /// <summary>
        /// The same values under the names the analytics code uses.
        /// </summary>
        [Description("mobile_app")]
        Application = App,

        [Description("mobile_inapp")]
        InAppApplication = InApp,

        [Description("mobile_extension")]
        ShareExtension = Extension
    }
}
