/*
 * Retailer tab that uses the plain base retailer item type with the SimpleRetailers tab type. All
 * loading and paging come from the base class.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs.Retailers
{
    public class SimpleRetailersViewModel : RetailerStoresTabViewModel<BaseRetailerViewModel>
    {
        public SimpleRetailersViewModel(RetailerGroup retailersGroup, IList<BaseRetailerViewModel> defaultCollection) : base(retailersGroup, defaultCollection, TabType.SimpleRetailers)
        {
        }
    }
}
