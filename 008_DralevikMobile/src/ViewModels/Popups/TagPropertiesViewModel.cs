/*
 * Lets the user pick one option for each tag property, shows the price for the chosen combination
 * and saves the choice to the server. Each selection updates PropertiesList and looks the
 * combination up in the shared MemoryCache of tag models. That lookup refreshes the shown prices
 * or the out-of-stock flag, and the selection is then sent to the server at once. The save button
 * sends it again and then closes the popup. With isNeedsValidation set, validation mode stays on
 * while any property lacks a selection, and PropertiesList must be assigned before the popup
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class TagPropertiesViewModel : BasePopupViewModel<PopupResult>
    {
        public TagViewModel Tag { get; set; }
        public string ButtonText { get; set; }

        private bool _isValidationMode;
        public bool IsValidationMode
        {
            get => _isValidationMode;
            set => SetField(ref _isValidationMode, value);
        }

        private bool _isOutOfStock;
        public bool IsOutOfStock
        {
            get => _isOutOfStock;
            set => SetField(ref _isOutOfStock, value);
        }

        /// <summary>
        /// This flag is fixed at construction and also decides whether the button reads Confirm or
        /// Save.
        /// </summary>
        private bool _isNeedsValidation;
        
        private List<TagPropertyModel> _propertiesList;
        public List<TagPropertyModel> PropertiesList
        {
            get => _propertiesList;
            set => SetField(ref _propertiesList, value);
        }

        /// <summary>
        /// The cache is shared and supplied by the caller, and it is keyed by a key built from the
        /// selected options.
        /// </summary>
        MemoryCache<CachedTagModel> _cachedData;

        private string _currentPrice;
        public string CurrentPrice
        {
            get => _currentPrice;
            set => SetField(ref _currentPrice, value);
        }

        private string _originalPrice;
        public string OriginalPrice
        {
            get => _originalPrice;
            set => SetField(ref _originalPrice, value);
        }

        public TagPropertiesViewModel(TagViewModel tagViewModel, MemoryCache<CachedTagModel> memoryCache, bool isNeedsValidation = false)
        {
            PageName = "edit_properties";
            Tag = tagViewModel;
            _isNeedsValidation = isNeedsValidation;
            _cachedData = memoryCache;
            CurrentPrice = Tag.Price.CurrentPrice.Humanized;
            OriginalPrice = Tag.OriginalPrice;
            ButtonText = isNeedsValidation ? AppResources.Confirm : AppResources.Save;
        }
        
        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public ICommand SavePropertiesCommand => new AsyncCommand(OnSavePropertiesCommand);
        
        public ICommand SelectPropertyCommand => new Command<TagPropertyOptionModel>(OnSelectPropertyCommand);
        
        public override void OnAppearing()
        {
            base.OnAppearing();
            // PropertiesList must be set by now. For example, with validation required and one of
            // three properties invalid, validation mode turns on.
            IsValidationMode = _isNeedsValidation && !PropertiesList.TrueForAll(x => x.IsValid);
            UpdateFromCacheIfPossible();
        }

        private void OnSelectPropertyCommand(TagPropertyOptionModel tagPropertyOptionModel)
        {
            // Any earlier out-of-stock flag is cleared here, and UpdateFromCacheIfPossible below
            // may set it again.
            IsOutOfStock = false;
            // Property names are matched ignoring case. An unknown name skips the selection but
            // still refreshes prices and saves.
            var property = PropertiesList.FirstOrDefault(x =>
                string.Equals(x.PropertyName, tagPropertyOptionModel.TagPropertyName, StringComparison.CurrentCultureIgnoreCase));
            if (property != null)
            {
                // First throws if the property has no option with exactly that name. Because every
                // option is cleared before the toggle, the tapped option always ends up selected,
                // so the property has one selected option and becomes valid.
                var option = property.Options.First(x => x.OptionName == tagPropertyOptionModel.OptionName);
                property.Options.ForEach(x => x.IsSelected = false);
                option.IsSelected = !option.IsSelected;
                property.IsValid = property.Options.Exists(x => x.IsSelected);
            }
            UpdateFromCacheIfPossible();
            if (_isNeedsValidation)
            {
                IsValidationMode = !PropertiesList.TrueForAll(x => x.IsValid);
            }
            
            // Every selection is sent to the server straight away, without waiting for the reply.
            SavePropertiesAsync();
        }

        private async Task OnSavePropertiesCommand()
        {
            TrackClickEvent("save");
            await SavePropertiesAsync();
            // The popup closes only after the save call has completed.
            CloseAction.Invoke(PopupResult.AutoClose);
        }

        void UpdateFromCacheIfPossible()
        {
            // The method does nothing until every property has a selection.
            var allValid = PropertiesList.All(x => x.IsValid);
            if (allValid)
            {
                var selectedProperties = TagHelper.GetAllSelectedItemsDictionary(PropertiesList);
                var cashKey = TagHelper.CreateCashKey(selectedProperties);
                // There are three outcomes. If the key is cached and available, the cached prices
                // are shown. If it is cached but not available, the cached out-of-stock flag is
                // copied and the tag's own prices are shown. If it is not cached, the tag's own
                // prices are shown.
                if (_cachedData.IsCashed(cashKey))
                {
                    if (_cachedData.Get(cashKey).IsAvailable)
                    {
                        var cachedModel = _cachedData.Get(cashKey);
                        CurrentPrice = cachedModel.TagModel.PriceString;
                        OriginalPrice = cachedModel.TagModel.OriginalPriceString;
                        return;
                    }
                    IsOutOfStock = _cachedData.Get(cashKey).IsOutOfStock;
                }
                CurrentPrice = Tag.Price.CurrentPrice.Humanized;
                OriginalPrice = Tag.OriginalPrice;
            }
        }

        async Task SavePropertiesAsync()
        {
            var selectedProperties = TagHelper.UpdateSelectedPropertiesRequest(PropertiesList, Tag.NotifyWhen);
            var updateResult = await DependencyService.Container.Resolve<ITagService>().UpdatePropertiesAsync(Tag.Id, selectedProperties);
            // On a non-null reply the tag takes the server's property list, so the shared
            // TagViewModel reflects the saved choice. A null reply leaves the tag unchanged.
            if (updateResult is {} tagModel)
            {
                Tag.SelectedProperties = tagModel.Properties;
            }
        }
    }
}
