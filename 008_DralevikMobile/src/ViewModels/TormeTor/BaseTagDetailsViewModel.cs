/*
 * Product details screen for one tag: it exposes the tag data for binding, formats the full and
 * discounted prices, and handles option choices for each property. Continue validates every
 * available property and either runs the continue handler or turns on validation mode, tells the
 * host through the setValidationMode callback, and scrolls to the properties. While validation
 * mode is on, each later option choice checks all properties again and turns the mode off once
 * every one is valid.
 */
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms.Internals;


namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseTagDetailsViewModel : BasePageViewModel
    {
        private readonly Func<System.Threading.Tasks.Task> _onContinueContextCommandHandler;

        #region Fields

        private ICommand _continueCommand;
        private string _priceDiscount;
        private bool _isValidationMode;
        private List<ProductPropertyNativeViewModel> _propertiesList;
        private Action<bool> _setValidationMode;

        #endregion

        #region Properties

        public TagDataModel TagDataModel { get; }

        public string ImageSource => TagDataModel.ImageUrl;

        public string Name => TagDataModel.Name;

        public string Description => TagDataModel.Brand;

        public string StoreName => TagDataModel.StoreName;

        public bool HasDiscount => TagDataModel.HasDiscount;

        /// <summary>
        /// Two decimals with a dollar sign, so 12.5 becomes "$12.50".
        /// </summary>
        public string Price => $"${TagDataModel.Price:0.00}";

        public Action ScrollToProperties { get; set; }

        /// <summary>
        /// False when the tag has no property list as well as when it is empty.
        /// </summary>
        public bool HasProperties => PropertyViewModels?.Any() ?? false;

        public List<ProductPropertyNativeViewModel> PropertiesList
        {
            get => _propertiesList;
            set => SetField(ref _propertiesList, value);
        }

        public string PriceDiscount
        {
            get => _priceDiscount;
            set => SetField(ref _priceDiscount, value);
        }

        public IList<ProductPropertyNativeViewModel> PropertyViewModels => TagDataModel.PropertyViewModels;

        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new AsyncCommand(OnContinueCommand));

        #endregion

        public BaseTagDetailsViewModel(TagDataModel tagDataModel, Func<Task> onContinueCommandHandler, Action<bool> setValidationMode)
        {
            _setValidationMode = setValidationMode;
            _onContinueContextCommandHandler = onContinueCommandHandler;

            TagDataModel = tagDataModel;

            // The list is built once here, so later changes to the tag's property list are not
            // reflected in it.
            PropertiesList = TagDataModel.PropertyViewModels.ToList();

            // Price minus discount amount: 20 and 5 give "$15.00".
            var discount = TagDataModel.Price - TagDataModel.DiscountAmount;
            PriceDiscount = $"${discount:0.00}";
        }

        public void OnSelectPropertyCommand(TagPropertyOptionModel tagPropertyOptionModel)
        {
            TrackClickEvent("properties");

            // The property key is matched ignoring case; with no match the option choice is
            // ignored and only the validation step below runs.
            var property = PropertiesList.FirstOrDefault(x => string.Equals(x.Key, tagPropertyOptionModel.TagPropertyName, StringComparison.CurrentCultureIgnoreCase));
            if (property != null)
            {
                // Matched by exact, case-sensitive name, and First throws when no option has that
                // name.
                var option = property.Options.First(x => x.OptionName == tagPropertyOptionModel.OptionName);
                property.SelectedValue = property.Values.FirstOrDefault(x => string.Equals(x, option.OptionName, StringComparison.CurrentCultureIgnoreCase));
                // All options are cleared first, so the toggle on the next line always leaves
                // exactly the chosen option selected.
                property.Options.ForEach(x => x.IsSelected = false);
                option.IsSelected = !option.IsSelected;
            }

            if (_isValidationMode)
            {
                // Checks every property in the list, not only the available ones that Continue
                // validates.
                _isValidationMode = !PropertiesList.TrueForAll(x => x.IsValid);
                _setValidationMode?.Invoke(_isValidationMode);
            }
        }

        private async Task OnContinueCommand()
        {
            TrackClickEvent("continue");

            var allAvailableProperties = PropertyViewModels.Where(m => m.IsAvailable);
            var isAllPropertiesValid = true;
            // The &= inside the lambda does not short-circuit, so Validate runs on every available
            // property and each one can show its own error.
            allAvailableProperties.ForEach(x => isAllPropertiesValid &= x.Validate());

            if (isAllPropertiesValid)
            {
                // Called without a null check, so a continue handler is required.
                await _onContinueContextCommandHandler.Invoke();
            }
            else
            {
                _isValidationMode = true;
                _setValidationMode?.Invoke(true);
                // Scrolls only when the view has set this action.
                ScrollToProperties?.Invoke();
            }
        }
    }
}
