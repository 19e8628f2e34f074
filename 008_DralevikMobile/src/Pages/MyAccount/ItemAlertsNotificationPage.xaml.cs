/*
 * Page tagged item_alert that gives the base page the application context and
 * SaveAreaType.AllSides, then loads its XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [ScreenName("item_alert")]
    public partial class ItemAlertsNotificationPage : BaseContentPage
    {
        public ItemAlertsNotificationPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }
    }
}
