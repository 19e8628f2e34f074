namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Display states of a favourite-retailers view, covering loading, empty, adding, and
    /// selected-retailer cases with or without coupons.
    /// </summary>
    public enum FavouriteRetailersState
    {
        FullLoading,
        NoRetailers,
        NoCoupons,
        Coupons,
        CouponsLoading,
        Empty,
        RetailerAdding,
        SelectedRetailerWithCoupons,
        SelectedRetailerWithoutCoupons,
    }
}
