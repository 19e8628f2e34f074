/*
 * Read-only advertisement item built from either a text advertisement or a coupon response. It
 * exposes the retailer, text and stake for display, and a command that records the tap and
 * redirects through AdvertisementHelper with the stored user id. Both constructors mark the entity
 * as an advertisement.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Advertisement;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class TextAdvertisementViewModel : ExtendedBindableObject, ICouponStrategy
    {
        #region Injected Services

        /// <summary>
        /// Resolved from the container at each use rather than stored.
        /// </summary>
        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        #endregion

        #region Public Properties

        public CouponTextAdEntity EntityType { get; }

        /// <summary>
        /// Expression-bodied, so a new command object is created each time the property is read
        /// instead of being cached.
        /// </summary>
        public ICommand GoShopCommand => new AsyncCommand(OnGoShopCommandAsync);

        // NOTE!: Do not use in command parameters. Use complete model.
        public int Id { get; }

        public string LogoUrl { get; }

        public string MediaType { get; }

        public string RetailerName { get; }

        public string Title { get; }

        public string Description { get; }

        public double? Stake { get; }

        #endregion

        #region Constructors

        public TextAdvertisementViewModel(TextAdvertisementResponseModel model)
        {
            EntityType = CouponTextAdEntity.Advertisement;

            Id = model.Id;
            Title = model.Title;
            RetailerName = model.RetailerName;
            MediaType = model.MediaType;
            Description = model.Description;
            LogoUrl = model.LogoUrl;
            Stake = model.Stake;
        }

        /// <summary>
        /// The coupon path sets no title or media type, so those properties stay null. The logo and
        /// stake come from the coupon's retailer fields.
        /// </summary>
        public TextAdvertisementViewModel(CouponResponseModel model)
        {
            EntityType = CouponTextAdEntity.Advertisement;

            Id = model.Id;
            RetailerName = model.RetailerName;
            Description = model.Description;
            LogoUrl = model.RetailerLogo;
            Stake = model.RetailerStake;
        }

        #endregion

        private async Task OnGoShopCommandAsync()
        {
            // The click is recorded before the redirect is awaited, so it is tracked even if the
            // redirect then fails.
            TrackClickEvent(AppResources.ShopNow);
            // The first argument is passed as null; the advertisement's Id, retailer name and
            // stake go along with the user id.
            await AdvertisementHelper.HandleRedirectAsync(null, SharedPreferences.UserId, Id, RetailerName, Stake);
        }
    }
}
