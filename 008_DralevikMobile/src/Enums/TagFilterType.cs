/*
 * Tag list filters and sorts, each with display text in Description; the first five also have an
 * EnumMember wire string.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dralevik.Mobile.Enums
{
    public enum TagFilterType
    {
        /// <summary>
        /// Values are explicit, from 0 to 7.
        /// </summary>
        [Description("Last Saved")]
        [EnumMember(Value = "last_saved")]
        LastSaved = 0,
        
        [Description("On Sale")]
        [EnumMember(Value = "on_sale")]
        OnSale = 1,
        
        [Description("Back in Stock")]
        [EnumMember(Value = "back_in_stock")]
        BackInStock = 2,
        
        [Description("Low in Stock")]
        [EnumMember(Value = "low_in_stock")]
        LowInStock = 3,
        
        [Description("Favorites")]
        [EnumMember(Value = "favorites")]
        Favorites = 4,
        
        /// <summary>
        /// LowToHigh and HighToLow carry a Description but no EnumMember string, unlike the filters
        /// above.
        /// </summary>
        [Description("Low to High")]
        LowToHigh = 5,
        
        [Description("High to Low")]
        HighToLow = 6,

        /// <summary>
        /// Neither a flag filter nor a price sort: the server's own order.
        /// </summary>
        NoFilter = 7
    }
}
