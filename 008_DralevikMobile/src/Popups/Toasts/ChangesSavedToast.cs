/*
 * Defines a toast popup tagged with the screen name "changes_save" that produces a PopupResult and
 * hands its fixed settings, including a ToastPopupStrategy built with LayoutOptions.Start, to
 * BasePopup.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.Toasts
{
  [ScreenName("changes_save")]
  public partial class ChangesSavedToast : BasePopup<PopupResult>
  {
    public ChangesSavedToast()
      : base(PopupResult.None, new ToastPopupStrategy(LayoutOptions.Start, 100), 10)
    {
      // InitializeComponent loads this partial class's XAML-defined content, and it runs only
      // after the base constructor has received the toast settings.
      InitializeComponent();
    }
  }
}
