/*
 * A drop-down popup bound to a transaction-periods view model. The constructor positions it from
 * the device's top safe-area inset, and each binding-context change hands the view model a close
 * callback and settles the screen name.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("transaction_periods_picker")]
    public partial class TransactionPeriodsPicker : BasePopup<PopupResult>
    {
        private TransactionPeriodsPickerViewModel ViewModel => BindingContext as TransactionPeriodsPickerViewModel;

        /// <summary>
        /// Both offsets add to the safe-area top; with a top inset of 44 they come to 164 and 104.
        /// </summary>
        public TransactionPeriodsPicker() : base(PopupResult.None, 
                new DropDownPopupStrategy(DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Top + 60 + 60, 
                                          DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Top + 60), 10)
        {
            ScreenName = "transaction_periods_picker";            
            InitializeComponent();
            Padding = new Xamarin.Forms.Thickness(10,0);
        }



        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                // Lets the view model dismiss this popup itself.
                ViewModel.CloseAction = Close;

                if (!string.IsNullOrEmpty(ViewModel.PageName))
                    ScreenName = ViewModel.PageName;

                // The result overwrites PageName, so a later context change feeds it back in.
                ViewModel.PageName = this.GetScreenName(ScreenType.Popup, pageName: ViewModel.PageName);
            }
        }
    }
}
