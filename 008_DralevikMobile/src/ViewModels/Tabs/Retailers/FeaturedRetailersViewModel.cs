/*
 * Retailer tab for featured retailer items. All loading, paging and refresh logic is inherited,
 * and the tab type passed is RetailersWithCategories.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs.Retailers
{
    public class FeaturedRetailersViewModel : RetailerStoresTabViewModel<FeaturedRetailerViewModel>
    {
        public FeaturedRetailersViewModel(RetailerGroup retailersGroup, IList<FeaturedRetailerViewModel> defaultCollection) : base(retailersGroup, defaultCollection, TabType.RetailersWithCategories)
        {
        }
    }
}
