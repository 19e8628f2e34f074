/*
 * Drop-down picker over four fixed transaction periods, shown in the order LastWeek, LastMonth,
 * LastThreeMonths and All. The constructor marks the option that matches the given filter as
 * selected and falls back to the first option. Selection clicks are tracked under the filter's
 * description before the base drop-down logic handles them.
 */
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups.DropDown;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class TransactionPeriodsPickerViewModel : BaseDropDownViewModel<CashbacksFilter>
    {
        /// <summary>
        /// Field initializers run before any base constructor, so Options already returns this list
        /// during construction.
        /// </summary>
        private List<ExtendedSelectableItemViewModel<CashbacksFilter>> _options =
            new List<ExtendedSelectableItemViewModel<CashbacksFilter>> {
                new ExtendedSelectableItemViewModel<CashbacksFilter>(CashbacksFilter.LastWeek, AppResources.LastWeekFilter),
                new ExtendedSelectableItemViewModel<CashbacksFilter>(CashbacksFilter.LastMonth, AppResources.LastMonthFilter),
                new ExtendedSelectableItemViewModel<CashbacksFilter>(CashbacksFilter.LastThreeMonths, AppResources.LastThreeMonthsFilter),
                new ExtendedSelectableItemViewModel<CashbacksFilter>(CashbacksFilter.All, AppResources.All),
            };

        public override List<ExtendedSelectableItemViewModel<CashbacksFilter>> Options => _options;

        public TransactionPeriodsPickerViewModel(CashbacksFilter selectedFilter)
        {
            if (Options?.FirstOrDefault() != null)
            {
                // For example, LastMonth selects the second option and returns. A filter value not
                // in the list falls through and selects LastWeek below.
                var selectedOption = Options?.FirstOrDefault(f => f.Model == selectedFilter);
                if (selectedOption != null)
                {
                    selectedOption.IsSelected = true;
                    return;
                }

                Options.FirstOrDefault().IsSelected = true;
            }
        }

        protected override void OnSelectItemCommand(CashbacksFilter filter)
        {
            TrackClickEvent(filter.GetDescription());
            base.OnSelectItemCommand(filter);
        }
    }
}
