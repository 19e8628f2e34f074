/*
 * Maps each stock or sale TagMarker to the TagLabelType of the same name, so views can show a
 * label for a product marker.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Extensions
{
    public static class TagExtension
    {
        public static TagLabelType ConvertToTagFilterType(this TagMarker marker)
        {
            switch (marker)
            {
                case TagMarker.LowInStock:
                    return TagLabelType.LowInStock;
                case TagMarker.OnSale:
                    return TagLabelType.OnSale;
                case TagMarker.BackInStock:
                    return TagLabelType.BackInStock;
                case TagMarker.SoldOut:
                    return TagLabelType.SoldOut;
                case TagMarker.OutOfStock:
                    return TagLabelType.OutOfStock;
                // Any marker without a matching label, including values outside the listed cases,
                // maps to None.
                default:
                    return TagLabelType.None;
            }
        }
    }
}
