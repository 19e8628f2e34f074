/*
 * Flat sale promotion record: media type, ad package id, dashboard image link and heading text,
 * logo, header and preview image URIs, retailer name and two nullable stake values, with no
 * explicit JSON keys.
 */
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class NewSalesResponseModel
    {
        public string MediaType { get; set; }
        public int AdPackageId { get; set; }
        public string MobileDashboardPlacementImageLink { get; set; }
        public string DashboardImageH2Text { get; set; }
        public string LogoImageUri { get; set; }
        public string HeaderImageUri { get; set; }
        public string PreviewImageUri { get; set; }
        public string RetailerName { get; set; }
        public double? Stake { get; set; }
        public double? PlusStake { get; set; }
    }
}
