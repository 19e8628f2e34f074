/*
 * Projects retailer responses into view models through the caller's factory and numbers each one.
 * AbsolutePosition counts from 1 across the list; RelativePosition counts from 1 among earlier
 * items with the same Priority. Priorities A, B, A therefore get relative positions 1, 1, 2.
 */
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Extensions
{
    public static class SelectRetailerExtension
    {
        public static List<T> SelectRetailers<T>(this IEnumerable<RetailerResponseModel> collection, Func<RetailerResponseModel, T> func) where T : BaseRetailerViewModel
        {
            var result = new List<T>();
            var absolutePosition = 1;
            foreach (var item in collection)
            {
                var buildedItem = func.Invoke(item);
                buildedItem.AbsolutePosition = absolutePosition;
                buildedItem.RelativePosition = result.Where(c => c.Priority == buildedItem.Priority).Count() + 1;
                result.Add(buildedItem);
                absolutePosition++;
            }
            return result;
        }
    }
}
