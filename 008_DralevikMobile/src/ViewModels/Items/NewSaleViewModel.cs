/*
 * Maps one new-sales response into read-only display values and two ready-made command parameters,
 * one for default and one for plus cashback.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class NewSaleViewModel : ExtendedBindableObject
    {
        public int AdPackageId { get; }
        public double? CashbackValue { get; }
        public double? CashbackPlusValue { get; }
        public string Name { get; }
        public string Logo { get; }
        public string BrandImage { get; }
        public string HeaderImage { get; }
        public string Description { get; }
        public string MediaType { get; }
        public string Url { get; }
        public CashbackRetailerCommandParameter CashbackDefaultCommandParameter { get; }
        public CashbackRetailerCommandParameter CashbackPlusCommandParameter { get; }

        public NewSaleViewModel(NewSalesResponseModel model)
        {
            AdPackageId = model.AdPackageId;
            Name = model.RetailerName;
            Description = model.DashboardImageH2Text;
            BrandImage = model.PreviewImageUri;
            HeaderImage = model.HeaderImageUri;
            Logo = model.LogoImageUri;
            CashbackValue = model.Stake;
            MediaType = model.MediaType;
            Url = model.MobileDashboardPlacementImageLink;

            // CashbackPlusValue stays null unless the plus stake passes the pre-launch check.
            if (model.PlusStake.IsPlusPreLaunchAvailable())
            {
                CashbackPlusValue = model.PlusStake.GetCashbackPlusValue();
            }

            // A stub retailer that carries only RegionalId, set from the ad package ID, stands for
            // the sale in the NewSales group; one instance is shared by both cashback parameters.
            var retailerCommandParam = new RetailerCommandParameter(RetailerGroup.NewSales, new RetailerResponseModel
            {
                RegionalId = AdPackageId
            });

            // The two parameters differ only in cashback type, so a view can bind each button to
            // the same retailer with Default or Plus.
            CashbackDefaultCommandParameter = new CashbackRetailerCommandParameter(retailerCommandParam,
                CashbackType.Default);
            CashbackPlusCommandParameter = new CashbackRetailerCommandParameter(retailerCommandParam, CashbackType.Plus);
        }
    }
}
