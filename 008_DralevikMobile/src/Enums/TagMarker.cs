/*
 * Markers numbered 0 to 5; OnSale through BackInStock share TagLabelType's numbers.
 */
namespace Dralevik.Mobile.Enums
{
    public enum TagMarker
    {
        Default,
        OnSale,
        LowInStock,
        SoldOut,
        OutOfStock,
        BackInStock
    }
}
