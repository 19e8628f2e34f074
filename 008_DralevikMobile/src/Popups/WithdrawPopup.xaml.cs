/*
 * A popup tagged with the screen name "withdraw" that returns a PopupResult and only loads its
 * XAML layout.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("withdraw")]
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class WithdrawPopup : BasePopup<PopupResult>
    {
        public WithdrawPopup() : base(Enums.PopupResult.None)
        {
            // Builds the controls declared in the paired XAML, which the XamlCompilation attribute
            // compiles ahead of time.
            InitializeComponent();
        }
    }
}
