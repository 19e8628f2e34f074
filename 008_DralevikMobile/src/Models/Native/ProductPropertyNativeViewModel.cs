/*
 * Models one selectable product property. The constructor cleans the supplied values, chooses an
 * initial value and builds an option model for each remaining value. Validate marks the property
 * invalid when nothing is chosen, and choosing a different value clears that mark again.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.ViewModels.Base;

#endregion

namespace Dralevik.Mobile.Models.Native
{
    public class ProductPropertyNativeViewModel : ExtendedBindableObject
    {
        private bool _isValid = true;
        private string _selectedValue;

        public bool IsAvailable { get; }
        public string Key { get; }
        /// <summary>
        /// Falls back to an empty string when FirstCharToUpper yields null.
        /// </summary>
        public string Title => Key.FirstCharToUpper() ?? "";

        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                // IsValid is reset only when SetField reports that the value actually changed.
                if (SetField(ref _selectedValue, value))
                    IsValid = true;
            }
        }

        public List<string> Values { get; }
        public List<TagPropertyOptionModel> Options { get; set; }

        public bool IsValid
        {
            get => _isValid;
            set=>SetField(ref _isValid, value);
        }

        public ProductPropertyNativeViewModel(string key, string selectedValue, string[] values)
        {
            Key = key;

            // Values are dropped when, trimmed and lowercased, they start with one of these
            // prefixes. "Please select size" and "no color" are removed, but "None" stays, because
            // "none" does not start with "no ".
            var invalidValues = new[] { "select", "choose", "no ", "please select", "not selected"};
            values = values?.Where(option => !string.IsNullOrWhiteSpace(option)
                                             && !invalidValues.Any(placeholderKey => option.Trim().ToLower().StartsWith(placeholderKey))).ToArray();
            // If values is null or every entry was filtered out, the property is unavailable and
            // Values and Options stay null.
            IsAvailable = values != null && values.Any();
            if (IsAvailable)
            {
                // A single remaining value is selected automatically. Otherwise selectedValue is
                // kept only if it exactly matches, case-sensitively, one of the cleaned values.
                if (values.Length == 1)
                    _selectedValue = values[0];
                else
                    _selectedValue = string.IsNullOrWhiteSpace(selectedValue) || !values.Contains(selectedValue) ? null : selectedValue;

                Values = values.ToList();
                // IsSelected compares ignoring case, whereas the selection above required an exact
                // match.
                Options = Values.Select(option => new TagPropertyOptionModel()
                {
                    TagPropertyName = Key,
                    OptionName = option,
                    IsEnabled = IsAvailable,
                    IsSelected = string.Equals(option, _selectedValue, System.StringComparison.CurrentCultureIgnoreCase)
                }).ToList();
            }
        }

        public bool Validate()
        {
            // The assignment updates IsValid for the UI and also returns it as the result.
            return IsValid = SelectedValue != null;
        }
    }
}
