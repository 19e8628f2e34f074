/*
 * Chooses between a coupon template and a shop-offer template for a CouponViewModel, based on
 * whether it has a coupon code.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.TemplateSelectors
{
    public class DesignatedCouponTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CouponTemplate { get; set; }

        public DataTemplate ShopOfferTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var coupon = item as CouponViewModel;
            // Items of any other type, including null, get no template.
            if (coupon == null)
                return null;

            // Both a null and an empty code route to the shop-offer template.
            if (string.IsNullOrEmpty(coupon?.CouponCode))
                return ShopOfferTemplate;

            return CouponTemplate;
        }
    }
}
