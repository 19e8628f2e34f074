/*
 * Bindable model of one selectable option of a tag property. IsSelected and IsEnabled go through
 * SetField, while the two names are plain auto-properties.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Helpers
{
    public class TagPropertyOptionModel : ExtendedBindableObject
    {
        private bool _isSelected;

        public string TagPropertyName { get; set; }
        public string OptionName { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        /// <summary>
        /// Options start enabled.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetField(ref _isEnabled, value);
        }
    }
}
