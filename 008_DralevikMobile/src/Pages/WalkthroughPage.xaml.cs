using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Pages
{
    /// <summary>
    /// The onboarding slides shown before the first sign-in.
    /// </summary>
    [ScreenName("walkthrough")]
    public partial class WalkthroughPage : BaseStartPage
    {
        public WalkthroughPage()
        {
            InitializeComponent();

            ShowLaunchAnimationIfNeeded(MainLayout);
        }
    }
}
