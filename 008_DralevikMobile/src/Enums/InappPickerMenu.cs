using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Menu actions in the in-app browser picker, each tagged with a Description string.
    /// OpenNativeBrowser carries "open_browser".
    /// </summary>
    public enum InappPickerMenu
    {
        [Description("open_browser")]
        OpenNativeBrowser,

        [Description("refresh")]
        Refresh,

        [Description("share")]
        Share
    }
}
