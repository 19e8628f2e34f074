using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [ScreenName("kp_confirmation")]
    public partial class ConfirmationView : BaseNativeView
    {
        /// <summary>
        /// Shows the purchase confirmation bound to the view model's UserEmail, with a button
        /// that runs DoneCommand.
        /// </summary>
        public ConfirmationView()
        {
            InitializeComponent();
        }
    }
}
