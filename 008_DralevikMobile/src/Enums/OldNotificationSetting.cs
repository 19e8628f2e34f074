using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Legacy notification actions, each tagged with a Description string. Two of them postpone a
    /// reminder by 30 minutes or 2 hours.
    /// </summary>
    public enum OldNotificationSetting
    {
        [Description("clear_notification")]
        Clear,

        [Description("remind_me_in_30_minutes")]
        RemindAfter30Minutes,

        [Description("remind_me_in_2_hours")]
        RemindAfter2Hours,
    }
}
