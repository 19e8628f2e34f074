/*
 * Labels a tag can show, with display text from Description; None (0) has no text.
 */
using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    public enum TagLabelType
    {
        None = 0,
        
        [Description("On Sale")]
        OnSale = 1,
        
        [Description("Low in Stock")]
        LowInStock = 2,
        
        [Description("Sold Out")]
        SoldOut = 3,

        [Description("Out Of Stock")]
        OutOfStock = 4,
        
        [Description("Back in Stock")]
        BackInStock = 5,
        
        /// <summary>
        /// From here on, values are implicit and continue after BackInStock (5): Coupon 6, Deal 7,
        /// Increased 8, Code 9, Link 10.
        /// </summary>
        [Description("Coupon")]
        Coupon,
        
        [Description("Deal")]
        Deal,

        [Description("Increased")]
        Increased,

        [Description("Code")]
        Code,

        [Description("Link")]
        Link
    }
}
