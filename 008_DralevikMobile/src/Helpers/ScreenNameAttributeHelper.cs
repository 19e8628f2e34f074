/*
 * Checks at run time that exported page, tab and popup types deriving from given base types carry
 * a ScreenNameAttribute. CheckAllPagesForScreenNameAttributes builds a list of excluded type
 * names, adds the names of the base types, and filters the assembly's exported types by name
 * suffix. For each base type it writes every matching type and its screen name to the debug
 * output. It throws NotImplementedException when any matching type lacks the attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Dralevik.Mobile.Attributes;
using Xamarin.Forms.Internals;

namespace Dralevik.Mobile.Helpers
{
    public static class ScreenNameAttributeHelper
    {
        public static void CheckAllPagesForScreenNameAttributes(params Type[] baseTypes)
        {
            // Excluded names are matched exactly; List.Contains compares names case-sensitively.
            var notSupportedPages = new List<string>
            {
                "DralevikMainPage",
                "BaseContentPage",
                "ScrollableTab",
                "BaseHeaderedTab",
                "BaseStartPage",
                "NavigationTab",
                "ItemSavedPopupPage",
                "StoreNotSupportedPopupPage",
                "BaseNativeContentPage",
                "BlackFridayEnableNotificationsPopup",
                "NewYearEnableNotificationsPopup",
                "NoHeaderStoresTab",
                "MultiselectConfirmationPopup",
                "LogsPage",
                "LogDetailsPage",
                "LogsFilterBottomSheet"
            };
            // IsAssignableFrom is true for a type and itself, so without this a base type ending
            // in Page, Tab or Popup would be checked as its own subclass.
            notSupportedPages.AddRange(baseTypes.Select(t => t.Name));

            // This is a deferred query, so it runs again for each base type in the loop. The
            // suffix tests ignore case, so a type named "Mytab" also qualifies.
            var exportedAssemblies = typeof(ScreenNameAttributeHelper).Assembly.GetExportedTypes()
                .Where(t => t.Assembly.FullName == "Dralevik.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
                .Where(t => !notSupportedPages.Contains(t.Name) &&
                            (t.Name.EndsWith("Page",StringComparison.OrdinalIgnoreCase)
                             || t.Name.EndsWith("Tab",StringComparison.OrdinalIgnoreCase)
                             || t.Name.EndsWith("Popup",StringComparison.OrdinalIgnoreCase)));
            foreach (var baseType in baseTypes)
            {
                // Sorting on the bool key puts types with no attribute (false) ahead of named ones
                // (true), so missing names are logged first.
                var all = exportedAssemblies.Where(baseType.IsAssignableFrom)
                    .Select(t => new {Type = t, Name = t.GetCustomAttribute<ScreenNameAttribute>()?.Name})
                    .OrderBy(p => p.Name != null).ToList();
                var filteredTabs = all.Where(p => p.Name != null).ToList();
                // Max throws InvalidOperationException when no exported type matches the base
                // type.
                var maxWidth = all.Max(p => p.Type.Name.Length);
                foreach (var p in all)
                {
                    var spaces = p.Type.Name.Length;
                    while (spaces < maxWidth + 2)
                    {
                        spaces++;
                    }

                    Debug.WriteLine($"{p.Type.Name},{p.Name}");
                }

                // The difference is the count of types without the attribute. For example, 5
                // matches with 4 named gives 1, so the method throws after logging all 5.
                if (all.Count - filteredTabs.Count > 0)
                {
                    throw new NotImplementedException(
                        "ScreenNameAttribute don't set for several tabs or pages. Check logs.");
                }
            }
        }
       
    }
}
