/*
 * Presents a retailer from a response model as a store tile and opens that retailer's store page
 * in the browser when its command runs.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class RetailerStoreViewModel : BaseViewModel
    {
        private ICommand _openDesignatedStorePageCommand;

        /// <summary>
        /// Both services are resolved from the container on every access, not cached.
        /// </summary>
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        public int Id { get; }
        public double? StakeValue { get; }
        public bool IsVisibleCashbackLabel { get; }
        public string Name { get; }
        public string LogoImage { get; }
        public string HorizontalBrandImage { get; }
        public string Stake => StakeValue?.ToSaleString();

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public ICommand OpenRetailerStorePageCommand => _openDesignatedStorePageCommand
            ?? (_openDesignatedStorePageCommand = new AsyncCommand(OnOpenRetailerStorePageCommand));

        public RetailerStoreViewModel(RetailerResponseModel storeModel)
        {
            Id = storeModel.RegionalId;
            // The cashback label shows only when the response carries a stake value.
            IsVisibleCashbackLabel = storeModel.Stake.HasValue;
            StakeValue = storeModel.Stake;
            Name = storeModel.Name;
            LogoImage = storeModel.LogoImageUri;
            HorizontalBrandImage = storeModel.PreviewImageUri;
        }

        /// <summary>
        /// Builds a relative shop URL from the stored user id, the regional id, the name, a fixed
        /// source tag and cashback availability derived from the stake, then hands it to the
        /// launcher with the name and stake.
        /// </summary>
        private async Task OnOpenRetailerStorePageCommand()
        {
            var relativeShopUrl = RedirectHelper.GetRelativeShopUrl(SharedPreferences.UserId, Id, Name, "mobile_designated_store_page", StakeValue.IsCashbackAvailable());
            await WebBrowserLauncher.OpenLinkAsync(relativeShopUrl, Name, StakeValue);
        }
    }
}
