/*
 * Shared helpers for tag settings. They turn raw property maps, whose values are comma-separated
 * option lists, into selectable models, and turn the user's choices back into
 * TagPropertiesRequestModel objects. There are two paths. GetProductSettingModels and
 * GetPropertiesUpdateModel work on ProductSettingViewModel lists and carry the notify-when choice
 * as a trailing setting. GetProperties and UpdateSelectedPropertiesRequest work on
 * TagPropertyModel lists, filter out placeholder options and take notify-when separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Filter;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Items.Selectable;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Helpers
{
    public static class TagHelper
    {
        /// <summary>
        /// Display colours for tag status markers, looked up by lowercase marker code.
        /// </summary>
        public static readonly Dictionary<string, Color> MarkersColors = new Dictionary<string, Color>
        {
            {
                "soldout", Color.FromHex("#FA607D")
            },
            {
                "onsale", Color.FromHex("#5EC9A0")
            },
            {
                "lowinstock", Color.FromHex("#FF8900")
            },
            {
                "backinstock", Color.FromHex("#007AFF")
            },
            {
                "outofstock", Color.FromHex("#525664")
            }
        };

        /// <summary>
        /// Codes sent for the notify-when choice; the option lists below pair them with any-amount,
        /// 25 and 50 percent texts.
        /// </summary>
        public const string NOTIFY_WHEN_ANY_PROPERTY_VALUE = "any";
        public const string NOTIFY_WHEN_25DISCOUNT_PROPERTY_VALUE = "25";
        public const string NOTIFY_WHEN_50DISCOUNT_PROPERTY_VALUE = "50";
        /// <summary>
        /// Separates the options inside one property value, as in "S,M,L".
        /// </summary>
        private const char AVAILABLE_PROPERTIES_LIST_SEPARATOR = ',';

        /// <summary>
        /// Produces one setting per property in dictionary order, then appends the notify-when
        /// setting, so the result is never empty even when allProperties is. Each option keeps the
        /// raw split text as its key and a FirstCharToUpper version as its label.
        /// </summary>
        public static List<ProductSettingViewModel> GetProductSettingModels(Dictionary<string, string> allProperties, Dictionary<string, string> selectedProperties, string selectedNotifyWhenValue)
        {
            var productSettingVms = new List<ProductSettingViewModel>();

            if (allProperties.Count > 0)
            {
                foreach (var prop in allProperties)
                {
                    var propertyName = prop.Key;
                    var optionModels = prop.Value.Split(AVAILABLE_PROPERTIES_LIST_SEPARATOR).Select(s => new SelectionItemModel(s.FirstCharToUpper(), s)).ToList();

                    // Exact, case-sensitive key match. When no entry exists, FirstOrDefault yields
                    // a default pair whose Value is null, so null is passed as the selected value.
                    var selectedTagRequestModelProperty = selectedProperties.FirstOrDefault(x => x.Key == propertyName);
                    var selectedPropertyValue = selectedTagRequestModelProperty.Value;

                    var productSettingVm = new ProductSettingViewModel(propertyName.FirstCharToUpper(), selectedPropertyValue, optionModels);

                    productSettingVms.Add(productSettingVm);
                }
            }

            // The title is the upper-cased resource text, which GetPropertiesUpdateModel later
            // finds with a case-insensitive comparison.
            var notifyWhenVm = new ProductSettingViewModel(AppResources.NotifyWhenProperty.ToUpper(), selectedNotifyWhenValue,
                new List<SelectionItemModel>
                {
                    new SelectionItemModel(AppResources.MainMyItemsProductSettingsNotifyWhenAnyText, NOTIFY_WHEN_ANY_PROPERTY_VALUE),
                    new SelectionItemModel(AppResources.MainMyItemsProductSettingsNotifyWhen25Text, NOTIFY_WHEN_25DISCOUNT_PROPERTY_VALUE),
                    new SelectionItemModel(AppResources.MainMyItemsProductSettingsNotifyWhen50Text, NOTIFY_WHEN_50DISCOUNT_PROPERTY_VALUE),
                });

            productSettingVms.Add(notifyWhenVm);

            return productSettingVms;
        }

        /// <summary>
        /// The any-amount option starts selected; the percentage labels come from the Percentage
        /// format string.
        /// </summary>
        public static List<SelectableDataViewModel<string>> GetNotifyOptions()
        {
            return new List<SelectableDataViewModel<string>>
            {
                new SelectableDataViewModel<string>
                {
                    IsSelected = true,
                    Text = AppResources.AnyAmount,
                    Data = NOTIFY_WHEN_ANY_PROPERTY_VALUE
                },
                new SelectableDataViewModel<string>
                {
                    Text = string.Format(AppResources.Percentage, 25),
                    Data = NOTIFY_WHEN_25DISCOUNT_PROPERTY_VALUE
                },
                new SelectableDataViewModel<string>
                {
                    Text = string.Format(AppResources.Percentage, 50),
                    Data = NOTIFY_WHEN_50DISCOUNT_PROPERTY_VALUE
                },
            };
        }

        /// <summary>
        /// Same three codes as GetNotifyOptions, but with fixed percentage labels and nothing
        /// preselected.
        /// </summary>
        public static List<TagPropertyOptionModel> GetNotifyPropertyOptions()
        {
            return new List<TagPropertyOptionModel>
            {
                new TagPropertyOptionModel
                {
                    OptionName = AppResources.AnyAmount,
                    TagPropertyName = NOTIFY_WHEN_ANY_PROPERTY_VALUE
                },
                new TagPropertyOptionModel
                {
                    OptionName = "25%",
                    TagPropertyName = NOTIFY_WHEN_25DISCOUNT_PROPERTY_VALUE
                },
                new TagPropertyOptionModel
                {
                    OptionName = "50%",
                    TagPropertyName = NOTIFY_WHEN_50DISCOUNT_PROPERTY_VALUE
                },
            };
        }

        /// <summary>
        /// Maps every setting's title to its selected key, including the notify-when setting
        /// itself, then finds that setting again to fill the separate notify-when field. Duplicate
        /// titles make Dictionary.Add throw, and a list with no notify-when setting makes First
        /// throw, so the input is expected in the shape GetProductSettingModels builds.
        /// </summary>
        public static TagPropertiesRequestModel GetPropertiesUpdateModel(List<ProductSettingViewModel> settingViewModels)
        {
            var selectedProperties = new Dictionary<string, string>();

            foreach (var settingViewModel in settingViewModels)
            {
                selectedProperties.Add(settingViewModel.Title, settingViewModel.SelectedOption.Key);
            }

            var notifyWhenViewModel = settingViewModels.First(model => string.Equals(model.Title, AppResources.NotifyWhenProperty, StringComparison.CurrentCultureIgnoreCase));

            var model = new TagPropertiesRequestModel(selectedProperties, notifyWhenViewModel.SelectedOption.Key);
            return model;
        }

        /// <summary>
        /// Example: allProperties {"color": "Select color,Red,Blue"} with selectedProperties
        /// {"Color": "red"} gives one model with options Red and Blue. The placeholder is dropped,
        /// Red is selected by the case-insensitive match and IsValid is true. Properties whose
        /// options are all filtered out produce no model, and a null or empty allProperties returns
        /// an empty list.
        /// </summary>
        public static List<TagPropertyModel> GetProperties(Dictionary<string, string> allProperties, Dictionary<string, string> selectedProperties, bool autoSelectIfOnlyOneOption = false)
        {
            var properties = new List<TagPropertyModel>();

            if (allProperties != null && allProperties.Any())
            {
                foreach (var propertyPair in allProperties)
                {
                    // The capitalised name is used for matching and for each option's
                    // TagPropertyName, while the model keeps the raw key as PropertyName.
                    var propertyName = propertyPair.Key.FirstCharToUpper();
                    var optionsArray = propertyPair.Value?.Split(AVAILABLE_PROPERTIES_LIST_SEPARATOR);
                    ValidateOptions(ref optionsArray);
                    var selectedItem = selectedProperties?.FirstOrDefault(x =>
                            string.Equals(x.Key, propertyName, StringComparison.CurrentCultureIgnoreCase));
                    if (optionsArray != null && optionsArray.Any())
                    {
                        var optionModels = optionsArray.Select(s => new TagPropertyOptionModel
                        {
                            TagPropertyName = propertyName,
                            OptionName = s,
                            IsSelected = string.Equals(selectedItem?.Value ?? "", s, StringComparison.CurrentCultureIgnoreCase)
                        }).ToList();

                        var model = new TagPropertyModel
                        {
                            PropertyName = propertyPair.Key,
                            Options = optionModels,
                            IsValid = optionModels.Exists(x => x.IsSelected) // at least one option must be selected to be 'valid'
                        };

                        // A single remaining option is forced to selected and the property marked
                        // valid, whatever selectedProperties holds.
                        if (autoSelectIfOnlyOneOption && model.Options.Count == 1)
                        {
                            model.Options[0].IsSelected = true;
                            model.IsValid = true;
                        }

                        properties.Add(model);
                    }
                }
            }
            
            return properties;
        }

        public static TagPropertiesRequestModel UpdateSelectedPropertiesRequest(IEnumerable<TagPropertyModel> properties, string notifyWhen = "")
        {
            var selectedDictionary = GetAllSelectedItemsDictionary(properties);
            var model = new TagPropertiesRequestModel(selectedDictionary, notifyWhen);
            return model;
        }

        #region private methods

        /// <summary>
        /// Replaces the array through ref and leaves null as null. An option is dropped when it is
        /// blank or when its trimmed lower-case text starts with a placeholder prefix. "no " keeps
        /// its trailing space, so "No preference" is dropped but "Normal" stays.
        /// </summary>
        static void ValidateOptions(ref string[] options)
        {
            var invalidValues = new String[]{ "select", "choose", "no ", "please select", "not selected" };

            options = options?.Where(option => !string.IsNullOrWhiteSpace(option) && !invalidValues.Any(placeholderKey => option.Trim().ToLower().StartsWith(placeholderKey))).ToArray();
        }

        /// <summary>
        /// Each value is the first selected option's name, or null when none is selected. Two
        /// properties with the same PropertyName make Add throw.
        /// </summary>
        public static Dictionary<string, string> GetAllSelectedItemsDictionary(IEnumerable<TagPropertyModel> properties)
        {
            var dictionary = new Dictionary<string, string>();
            
            foreach (TagPropertyModel property in properties)
            {
                dictionary.Add(property.PropertyName, property.Options.FirstOrDefault(x => x.IsSelected)?.OptionName);
            }

            return dictionary;
        }

        /// <summary>
        /// True only if both price strings exist and either one contains "$" or "US", as in "US
        /// $12.00"; a null string makes it false.
        /// </summary>
        public static bool IsSupportedCurrency(TagDataModel tagDataModel)
        {
            return tagDataModel.PriceString != null && tagDataModel.OriginalPriceString != null &&
                   (tagDataModel.PriceString.Contains("$") || tagDataModel.OriginalPriceString.Contains("$") ||
                    tagDataModel.PriceString.Contains("US") || tagDataModel.OriginalPriceString.Contains("US"));
        }

        /// <summary>
        /// Orders the entries by key first, so the same pairs added in any order give the same
        /// string, then passes the sorted copy to DictionaryHelper.GetValuesAsString with "/".
        /// </summary>
        public static string CreateCashKey(Dictionary<string, string> dict)
        {
            var sortedDict = dict.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);

            return DictionaryHelper.GetValuesAsString(sortedDict, "/");
        }

        #endregion
    }

}
