/*
 * Immutable result of a filter choice. It pairs the filter settings with the names of the selected
 * lists, and both are set only through the constructor.
 */
using Dralevik.Mobile.Models.RequestModels.Tags;

namespace Dralevik.Mobile.Models.Results
{
    public class FilterByResult
    {
        public FilterSettingsModel SettingsModel { get; }
        public string[] SelectedListsNames { get; }

        public FilterByResult(FilterSettingsModel settingsModel, string[] selectedListsNames)
        {
            SettingsModel = settingsModel;
            SelectedListsNames = selectedListsNames;
        }
    }
}
