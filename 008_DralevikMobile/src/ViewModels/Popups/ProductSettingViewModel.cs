/*
 * Holds one product setting as a list of choices with the current pick, and lets the user change
 * it through a bottom-sheet picker. The constructor picks the option whose key matches the given
 * key. Tapping tracks a "select" event, marks the current option in a grouped copy of the list,
 * and awaits the picker popup from the dialog service. On Ok it takes the picker's result and
 * tracks a second event with the chosen name appended; any other result tracks "cross".
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Filter;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class ProductSettingViewModel : Base.BaseViewModel
    {
        /// <summary>
        /// Set through SelectedOption so that SetField can raise change notification for bindings.
        /// </summary>
        private SelectionItemModel _selectedOption;

        private ICommand _itemTappedCommand;
        /// <summary>
        /// Created on first access and then reused, so every binding shares one command instance.
        /// </summary>
        public ICommand ItemTappedCommand => _itemTappedCommand ?? (_itemTappedCommand = new AsyncCommand(OnItemTappedCommand));

        public string Title { get; }
        public List<SelectionItemModel> Options { get; }
        public SelectionItemModel SelectedOption
        {
            get => _selectedOption;
            set => SetField(ref _selectedOption, value);
        }

        public ProductSettingViewModel(string title, string selectedOptionKey, List<SelectionItemModel> options)
        {
            Title = title;
            // With null or empty options, Options and SelectedOption are both left null.
            if (options != null && options.Any())
            {
                Options = options;
                // Falls back to the first option when no key matches: keys "a" and "b" with a
                // requested key "c" select "a".
                SelectedOption = options.FirstOrDefault(model => model.Key == selectedOptionKey) ?? options.First();
            }
        }

        async Task OnItemTappedCommand()
        {
            var eventDictionary = new Dictionary<string, string> { { "text", Title.ToLowerUnderscoreCase() } };
            TrackClickEvent("select", eventDictionary);

            var items = new GroupedSelectionItemModel("Options");
            // Copies the references held in Options into a new list, so the items themselves are
            // shared and setting Selected below changes them in Options as well.
            var options = new List<SelectionItemModel>(Options);
            // First needs an option whose Key equals the current selection's key, or it throws.
            options.First(o => o.Key.Equals(SelectedOption?.Key)).Selected = true;
            items.AddRangeAndSubscribe(options);

            var viewModel = new BottomSheetPickerViewModel(Title) { MenuItems = items, PageName = PageName };
            var dialogResult = await DialogService.ShowPopup<Enums.PopupResult, BottomSheetPickerViewModel>(viewModel);

            switch (dialogResult)
            {
                case Enums.PopupResult.Ok:
                    SelectedOption = viewModel.SelectedResult;
                    // The text already holds the title, so a chosen name "Large" turns it into
                    // "<title>,Large" for the second event.
                    if (eventDictionary.TryGetValue("text", out var current))
                    {
                        current += $",{SelectedOption.Name}";
                        eventDictionary["text"] = current;
                        TrackClickEvent("select", eventDictionary);
                    }

                    break;
                default:
                    TrackClickEvent("cross");
                    break;
            }
        }
    }
}
