/*
 * Chooses one of three notification templates for an OldNotificationViewModel, testing its flags
 * in a fixed priority order. Non-notification items get no template.
 */
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.TemplateSelectors
{
    public class NotificationViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CouponNotificationTemplate { get; set; }
        public DataTemplate TagNotificationTemplate { get; set; }
        public DataTemplate CollapsedTagNotificationTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var notification = item as OldNotificationViewModel;
            if (notification == null)
                return null;

            // The coupon check comes first, so a notification that is both a coupon and collapsed
            // renders with the coupon template.
            if (notification.IsCoupon)
                return CouponNotificationTemplate;

            if (notification.IsCollapsedItem)
                return CollapsedTagNotificationTemplate;

            return TagNotificationTemplate;
        }
    }
}
