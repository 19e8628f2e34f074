/*
 * Declares a popup, tagged with a screen name, whose result type is PopupResult.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

// ReSharper disable once CheckNamespace
namespace Dralevik.Mobile.Popups;

[ScreenName("paypal_user_already_exist")]
public partial class PaypalUserAlreadyExistPopup : BasePopup<PopupResult>
{
    public PaypalUserAlreadyExistPopup() : base(PopupResult.None, null, 10)
    {
        // Loads the layout defined in this partial class's XAML file.
        InitializeComponent();
    }
}
