using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Per-item notification menu choices, each tagged with a Description string. Members are
    /// numbered 0 to 3 in declaration order.
    /// </summary>
    public enum NotificationSetting
    {
        [Description("unmute")]
        UnMute,

        [Description("mute")]
        Mute,

        [Description("view_settings")]
        ViewNotificationSettings,

        [Description("delete")]
        Delete,
    }
}
