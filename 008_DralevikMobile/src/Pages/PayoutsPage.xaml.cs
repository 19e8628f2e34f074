/*
 * Page tagged with screen name "payouts" that passes RuntimeContext.Application and
 * SaveAreaType.AllSides to its base, then builds its XAML-declared UI.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("payouts")]
    public partial class PayoutsPage
    {
        public PayoutsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }
    }
}
