using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_item")]
    public partial class EditTagSavingPopup : BasePopup<PopupResult>
    {
    }
}
