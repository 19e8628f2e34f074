/*
 * Defines a scrollable tab, tagged with screen name "wallet", whose layout is defined in XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("wallet")]
    public partial class WalletTab : ScrollableTab
    {
        public WalletTab()
        {
            // Builds the controls from the XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
