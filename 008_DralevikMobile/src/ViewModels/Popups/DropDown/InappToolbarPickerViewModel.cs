/*
 * Toolbar menu of the in-app browser with three fixed options: open in the native browser,
 * refresh, and share. Selecting an option logs its description as the click event before the base
 * selection logic runs. The open-in-browser option can be disabled from outside through a
 * write-only property.
 */
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels.Popups.DropDown
{
    public class InappToolbarPickerViewModel : BaseDropDownViewModel<InappPickerMenu>
    {
        private List<ExtendedSelectableItemViewModel<InappPickerMenu>> _options
            = new List<ExtendedSelectableItemViewModel<InappPickerMenu>>
            {
                new ExtendedSelectableItemViewModel<InappPickerMenu>(InappPickerMenu.OpenNativeBrowser, AppResources.OpenInBrowser),
                new ExtendedSelectableItemViewModel<InappPickerMenu>(InappPickerMenu.Refresh, AppResources.RefreshPage),
                new ExtendedSelectableItemViewModel<InappPickerMenu>(InappPickerMenu.Share, AppResources.Share)
            };

        /// <summary>
        /// Write-only. It toggles IsEnabled on the open-in-browser entry; once disabled, that entry
        /// is not selected by the base logic and does not close the popup.
        /// </summary>
        public bool IsOpenNativeBrowserEnabled
        {
            set
            {
                _options.FirstOrDefault(f => f.Model == InappPickerMenu.OpenNativeBrowser).IsEnabled = value;
            }
        }

        public InappToolbarPickerViewModel()
        {
            PageName = "inapp_menu";
        }

        public override List<ExtendedSelectableItemViewModel<InappPickerMenu>> Options => _options;

        protected override void OnSelectItemCommand(InappPickerMenu menuItem)
        {
            TrackClickEvent(menuItem.GetDescription());
            base.OnSelectItemCommand(menuItem);
        }
    }
}
