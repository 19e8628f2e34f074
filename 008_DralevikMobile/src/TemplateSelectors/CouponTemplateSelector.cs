/*
 * Picks the item template for a coupon list entry from its entity type: an entity of type Coupon
 * gets CouponTemplate and every other type gets AdvertisementTemplate.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;

namespace Dralevik.Mobile.TemplateSelectors
{
    public class CouponTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CouponTemplate { get; set; }
        public DataTemplate AdvertisementTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The direct cast throws InvalidCastException for an item that does not implement
            // ICouponStrategy, and a null item fails on the EntityType read.
            var coupon = (ICouponStrategy) item;
            switch (coupon.EntityType)
            {
                case CouponTextAdEntity.Coupon:
                    return CouponTemplate;
                default:
                    return AdvertisementTemplate;
            }
        }
    }
}
