/*
 * Code-behind for the page marked "promotion_activity", which adds nothing beyond the base page
 * setup and its XAML content.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [ScreenName("promotion_activity")]
    public partial class PromotionsActivityNotificationPage : BaseContentPage
    {
        public PromotionsActivityNotificationPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the paired XAML file, after the base constructor has
            // applied the application context and all-sides area type.
            InitializeComponent();
        }
    }
}
