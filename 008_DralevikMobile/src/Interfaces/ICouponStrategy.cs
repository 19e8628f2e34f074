/*
 * Exposes which coupon or text-ad entity type a strategy handles.
 */
using Dralevik.Mobile.Models.ResponseModels.BaseModels;

namespace Dralevik.Mobile.Interfaces
{
    public interface ICouponStrategy
    {
        CouponTextAdEntity EntityType { get; }
    }
}
