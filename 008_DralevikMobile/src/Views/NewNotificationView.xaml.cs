using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// One notification of the notifications tab: the item picture, what happened, the item, the
    /// store and when; the more button opens the notification menu.
    /// </summary>
    public partial class NewNotificationView : PancakeView
    {
        public NewNotificationView()
        {
            InitializeComponent();
        }
    }
}
