using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Native;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [ScreenName("kp_edit_shipping_address")]
    public partial class EditShippingAddressView : BaseNativeView
    {
        private readonly IExtensionNavigationService _navigationService;

        /// <summary>
        /// The form needs the whole height of the sheet while it is shown; the sheet goes back to
        /// its default height when the form leaves.
        /// </summary>
        public EditShippingAddressView(IExtensionNavigationService navigationService)
        {
            _navigationService = navigationService;
            InitializeComponent();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            _navigationService?.SetScreenMode(Parent != null ? PopupScreenMode.Full : PopupScreenMode.Default);
        }
    }
}
