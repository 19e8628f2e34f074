/*
 * Fetches retailer categories, retailer groups and grouped preview retailers from RetailerService,
 * writes each result into the matching SharedPreferences cache, and hands the retailers to a
 * virtual hook for building sections. The categories and groups returned by the first two loaders
 * are meant to be passed into LoadRetailersSectionsAsync. That method forwards them unchanged,
 * together with the retailer dictionary, to SetRetailersSections.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;

namespace Dralevik.Mobile.ViewModels.Base
{
    public class BaseCacheTabViewModel : BaseHeaderedTabViewModel
    {
        #region Injected Services        

        /// <summary>
        /// Both services are resolved from the container on every access rather than being kept in
        /// a field.
        /// </summary>
        protected RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();

        protected ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        #endregion

        #region Constructors

        public BaseCacheTabViewModel(TabType type) : base(type) { }

        #endregion

        #region Methods

        protected async Task<List<RetailerCategoryResponseModel>> LoadRetailerCategoriesAsync()
        {
            var categories = await RetailerService.GetRetailerCategoriesAsync();
            // The cache is overwritten with whatever the service returned, with no null check,
            // before the list is handed back.
            SharedPreferences.RetailerCategoriesCache = categories;
            return categories;
        }

        protected async Task<List<RetailerGroupResponseModel>> LoadRetailerGroupsAsync()
        {
            var groups = await RetailerService.GetRetailerGroupsAsync();
            SharedPreferences.RetailerGroupsCache = groups;
            return groups;
        }

        protected async Task LoadRetailersSectionsAsync(List<RetailerGroupResponseModel> groups, List<RetailerCategoryResponseModel> categories)
        {
            // Asks for the five listed groups in a single call, sorted by Priority ascending.
            var retailers = await RetailerService.GetPreviewRetailersAsync(10,
                new List<RetailerGroup>
                {
                    RetailerGroup.Featured,
                    RetailerGroup.Cashback,
                    RetailerGroup.Trending,
                    RetailerGroup.WeAreLoving,
                    RetailerGroup.NewRetailers
                },
                RetailerSortType.Priority, SortOrderType.Asc);
            // On a null or unsuccessful response nothing is cached and SetRetailersSections is not
            // called, so existing sections are left untouched.
            if (retailers != null && retailers.IsSuccess)
            {
                SharedPreferences.GroupedRetailersCache = retailers.Data;
                SetRetailersSections(retailers.Data, groups, categories);
            }
        }

        /// <summary>
        /// Empty hook. An override receives the per-group retailer dictionary plus the groups and
        /// categories that were passed to LoadRetailersSectionsAsync.
        /// </summary>
        protected virtual void SetRetailersSections(Dictionary<RetailerGroup, List<RetailerResponseModel>> retailers, 
            List<RetailerGroupResponseModel> groups, List<RetailerCategoryResponseModel> categories) { }

        #endregion
    }
}
