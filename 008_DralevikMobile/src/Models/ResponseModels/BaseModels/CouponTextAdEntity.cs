/*
 * Defines two entity kinds with explicit values: Coupon as 0 and Advertisement as 1.
 */
namespace Dralevik.Mobile.Models.ResponseModels.BaseModels
{
    public enum CouponTextAdEntity
    {
        Coupon = 0,
        Advertisement = 1
    }
}
