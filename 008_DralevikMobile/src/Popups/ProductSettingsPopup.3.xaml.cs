using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("edit_item")]
    public partial class ProductSettingsPopup : BasePopup<PopupResult>
    {
    }
}
