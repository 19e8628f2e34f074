using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// An empty card edge drawn under a collapsed group of item notifications, one per hidden item.
    /// </summary>
    public partial class OldCollapsedTagNotificationView : PancakeView
    {
        public OldCollapsedTagNotificationView()
        {
            InitializeComponent();
        }
    }
}
