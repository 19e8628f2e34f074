/*
 * Picks the cell template for a whole list of coupon items. The list gets the empty-coupon view
 * only when it holds exactly one entry that has no usable coupon code. Both templates are injected
 * through the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.TemplateSelectors
{
    public class CouponViewCellTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _couponView;
        private DataTemplate _emptyCouponView;

        public CouponViewCellTemplateSelector(DataTemplate couponView, DataTemplate emptyCouponView)
        {
            _couponView = couponView;
            _emptyCouponView = emptyCouponView;
        }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Any item that is not an IList<ICouponStrategy> falls through to a null template.
            if (item is IList<ICouponStrategy> coupons)
            {
                // A single-item list with an empty code, such as a CouponViewModel whose
                // CouponCode is "", gets the empty view. Lists of two or more items, and empty
                // lists, always get the coupon view.
                if (coupons.Count() == 1)
                {
                    // The as-cast and ?. make a non-CouponViewModel entry or a null entry count as
                    // having no code, so it also gets the empty view.
                    var coupon = coupons.FirstOrDefault() as CouponViewModel;
                    if (string.IsNullOrEmpty(coupon?.CouponCode))
                        return _emptyCouponView;
                }
                
                return _couponView;
            }

            return default(DataTemplate);
        }
    }
}
