using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [ScreenName("kp_save_or_buy")]
    public partial class BuyOrSaveNativeView : BaseNativeView
    {
        /// <summary>
        /// Offers buying now or only saving the item; the choice goes to the view model's
        /// BuyCommand, SaveCommand or CloseCommand.
        /// </summary>
        public BuyOrSaveNativeView()
        {
            InitializeComponent();
        }
    }
}
