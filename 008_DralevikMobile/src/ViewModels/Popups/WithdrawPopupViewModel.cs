/*
 * An animated popup with a settable button text and a page name fixed to withdraw_error.
 */
namespace Dralevik.Mobile.ViewModels.Popups
{
    public class WithdrawPopupViewModel : AnimationPopupViewModel
    {
        public string ButtonText { get; set; }
        public WithdrawPopupViewModel()
        {
            PageName = "withdraw_error";
        }
    }
}
