using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// One notification of the old notifications tab: the item or coupon, its store, the prices
    /// and when; a tap opens it, the more button opens its menu.
    /// </summary>
    public partial class OldNotificationView : PancakeView
    {
        public OldNotificationView()
        {
            InitializeComponent();
        }
    }
}
