using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Popup outcomes, mostly tagged with Description strings. These strings are not unique: None
    /// and Close both carry "cross".
    /// </summary>
    public enum PopupResult
    {
        [Description("cross")]
        None,

        [Description("cross")]
        Close,

        [Description("no")]
        Cancel,

        [Description("undo")]
        Undo,

        [Description("yes")]
        Ok,

        [Description("close")]
        AutoClose,

        /// <summary>
        /// SecondaryAction is the only member without a Description attribute.
        /// </summary>
        SecondaryAction,

        [Description("skip")]
        Skip,

        [Description("confirm")]
        Confirm
    }
}
