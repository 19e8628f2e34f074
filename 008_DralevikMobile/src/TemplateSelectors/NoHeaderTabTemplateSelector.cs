/*
 * Chooses the row template for retailer items by their runtime type. Both templates come from the
 * constructor and are held for the lifetime of the selector, so they must be non-null for every
 * row to render.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Xamarin.Forms;

namespace Dralevik.Mobile.TemplateSelectors
{
    public class NoHeaderTabTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _tormeTorDataTemplate;
        private DataTemplate _recentlyVisitedDataTemplate;

        public NoHeaderTabTemplateSelector(DataTemplate tormeTorDataTemplate, DataTemplate recentlyVisitedDataTemplate)
        {
            _tormeTorDataTemplate = tormeTorDataTemplate;
            _recentlyVisitedDataTemplate = recentlyVisitedDataTemplate;
        }

        protected override DataTemplate OnSelectTemplate(object item,
            BindableObject container)
        {
            // Both RecentlyVisitedRetailerViewModel and any unmatched item, including null, get
            // the recently visited template; only TormeTorRetailerViewModel gets its own.
            switch(item)
            {
                // Type patterns are tested in order, so an item matching both view model types
                // would get the TormeTor template.
                case TormeTorRetailerViewModel _:
                    return _tormeTorDataTemplate;
                case RecentlyVisitedRetailerViewModel _:
                    return _recentlyVisitedDataTemplate;
                default:
                    return _recentlyVisitedDataTemplate;
            }
        }
    }
}
