/*
 * Popup registered under a screen name, with its base class typed by PopupResult, that builds its
 * XAML layout on construction.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups {
    [ScreenName("custom_cancellable")]
    public partial class CustomCancellablePopup : BasePopup<PopupResult> {
        public CustomCancellablePopup() : base(PopupResult.None, null, 10) {
            // Creates the controls declared in the paired XAML file, so it must run before any
            // named element is used.
            InitializeComponent();
        }
    }
}
