using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Helpers.Extensions;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Repositories;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Analytics;
using Dralevik.Mobile.Services.ImageSaver;
using Dralevik.Mobile.Services.PermissionService;
using Dralevik.Mobile.Services.RequestProvider;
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
