/*
 * Item view model for one recorded cashback click. The constructor turns the click's retailer
 * name, ID and creation time into display strings, and two lazily built commands act on them. The
 * open-store command builds a relative shop URL from the stored rule and the user ID and hands it
 * to the browser launcher. The copy command puts the click ID on the clipboard and shows a toast.
 * Services are resolved from the container on each access.
 */
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class ClickJourneyViewModel : ExtendedBindableObject
    {
        #region Fields

        /// <summary>
        /// Rule of the click, kept for the store command; when it is null, that command only tracks
        /// the tap.
        /// </summary>
        readonly ExtendedStoreModel _currentRule;

        ICommand _openStoreCommand;
        ICommand _copyToClipBoardCommand;

        #endregion

        #region Services

        WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
        IClipboardService ClipboardService => DependencyService.Container.Resolve<IClipboardService>();
        IToastsService ToastsService => DependencyService.Container.Resolve<IToastsService>();

        #endregion

        #region Properties

        /// <summary>
        /// Display fields are plain auto-properties without change notification, so assigning them
        /// after construction does not update a bound view.
        /// </summary>
        public string ShortMonthName { get; set; }
        public string DateDay { get; set; }
        public string Time { get; set; }

        public string RetailerName { get; set; }
        public string ClickID { get; set; }

        public ICommand OpenStoreCommand
            => _openStoreCommand
               ??
               (_openStoreCommand = new AsyncCommand(OnOpenStoreCommandAsync));

        public ICommand CopyToClipBoardCommand
            => _copyToClipBoardCommand
               ??
               (_copyToClipBoardCommand = new AsyncCommand(OnCopyToClipBoardCommand));


        #endregion

        #region Constructor

        public ClickJourneyViewModel(CashbackClickModel clickModel)
        {
            _currentRule = clickModel.Rule;
            // Falls back to the domain when the name is null; both are null if the rule itself is
            // null.
            RetailerName = clickModel.Rule?.Name ?? clickModel.Rule?.Domain;
            ClickID = clickModel.Id;

            if (clickModel.CreatedAt.HasValue)
            {
                // Date parts are filled only when a creation time exists; e.g. 5 March 14:07:09
                // gives Time "14:07:09", DateDay "05" and ShortMonthName "MAR" (invariant culture,
                // upper-cased).
                Time = clickModel.CreatedAt.Value.ToString("HH:mm:ss");
                DateDay = clickModel.CreatedAt.Value.Day.ToString("00");
                ShortMonthName = clickModel.CreatedAt.Value.ToString("MMM", CultureInfo.InvariantCulture).ToUpper();
            }
        }

        #endregion

        #region Command Handlers

        async Task OnOpenStoreCommandAsync()
        {
            TrackClickEvent("store");

            if (_currentRule != null)
            {
                var shopUrl = RedirectHelper.GetRelativeShopUrl(SharedPreferences.UserId, _currentRule.Id, RetailerName,
                    "mobile_wallet_page", _currentRule.Stake.IsCashbackAvailable());

                await WebBrowserLauncher.OpenLinkAsync(shopUrl,
                    _currentRule.Name,
                    _currentRule.Stake,
                    _currentRule.Id);
            }
        }

        async Task OnCopyToClipBoardCommand()
        {
            await ClipboardService.CopyToClipboardAsync(ClickID);
            await ToastsService.ShowToastAsync(AppResources.ClickIdHasBeenCopied);
        }
        #endregion
    }
}
