using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Item menu actions, each tagged with a snake_case Description string.
    /// </summary>
    public enum MenuItem
    {
        /// <summary>
        /// None is the default value 0, yet its Description is "close" rather than an empty or
        /// "none" string.
        /// </summary>
        [Description("close")]
        None,

        [Description("add_to_favorites")]
        AddToFavorites,

        [Description("add_to_list")]
        AddToList,

        [Description("share_product")]
        ShareProduct,

        [Description("mark_fulfilled")]
        MarkFulfilled,

        [Description("edit_settings")]
        EditSettings,

        [Description("mute_notifications")]
        MuteNotifications,

        [Description("price_evolution")]
        PriceEvolution,

        [Description("similar_items")]
        SimilarItems,

        [Description("reviews")]
        Reviews,

        /// <summary>
        /// Delete is the last member, numbered 10; the members run from None at 0 up to here.
        /// </summary>
        [Description("delete")]
        Delete
    }
}
