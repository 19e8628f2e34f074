namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Offer kinds: a sale or a coupon.
    /// </summary>
    public enum OfferType
    {
        Sale,
        Coupon
    }
}
