/*
 * Retailer tab for retailer items shown with categories. All loading, paging and refresh logic is
 * inherited, and the tab type passed is RetailersWithCategories.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs.Retailers
{
    public class RetailersWithCategoryViewModel : RetailerStoresTabViewModel<RetailerWithCategoryViewModel>
    {
        public RetailersWithCategoryViewModel(RetailerGroup retailersGroup, IList<RetailerWithCategoryViewModel> defaultCollection) : base(retailersGroup, defaultCollection, TabType.RetailersWithCategories)
        {
        }
    }
}
